using System;
using UnityEngine;

namespace SDK.game
{
    /// <summary>
    /// Badge counter: Init counts once, then counts again whenever a saved value of one of the
    /// typeShows types changes, and reports each count through OnChangeStateNotify.
    /// </summary>
    public abstract class BaseNotify : MonoBehaviour
    {
        [SerializeField]
        protected USER_DATA_SIMPLE[] typeShows = new USER_DATA_SIMPLE[0];

        public Action<int> OnChangeStateNotify;

        protected DataController dataController;

        public void Init(DataController dataController)
        {
            this.dataController = dataController;
            PlayerPrefManager.UpdateData -= OnUpdateData;
            PlayerPrefManager.UpdateData += OnUpdateData;
            UpdateAllData();
        }

        protected virtual void OnDestroy()
        {
            PlayerPrefManager.UpdateData -= OnUpdateData;
        }

        private void OnUpdateData(USER_DATA_SIMPLE typeData)
        {
            if (Array.IndexOf(typeShows, typeData) >= 0)
            {
                UpdateAllData();
            }
        }

        protected abstract void UpdateAllData();
    }
}
