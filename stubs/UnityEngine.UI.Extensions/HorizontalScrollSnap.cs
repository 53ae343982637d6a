// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap: pages through the children of its content, one page at a time; nothing moves on screen.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable] public class SelectionPageChangedEvent : UnityEvent<int> { }

        public int StartingScreen;
        [NonSerialized] SelectionPageChangedEvent m_OnSelectionPageChangedEvent;
        int currentPage;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent
        {
            get => m_OnSelectionPageChangedEvent ??= new SelectionPageChangedEvent();
            set => m_OnSelectionPageChangedEvent = value;
        }

        public int CurrentPage => currentPage;

        Transform Container
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            }
        }

        int PageCount => Container.childCount;

        void Start()
        {
            currentPage = Mathf.Clamp(StartingScreen, 0, Mathf.Max(0, PageCount - 1));
        }

        public void AddChild(GameObject child) => child.transform.SetParent(Container, false);

        public void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex >= PageCount || screenIndex == currentPage) return;
            currentPage = screenIndex;
            OnSelectionPageChangedEvent.Invoke(currentPage);
        }

        public void ChangePage(int page) => GoToScreen(page);

        public void NextScreen() => GoToScreen(currentPage + 1);

        public void PreviousScreen() => GoToScreen(currentPage - 1);
    }
}
