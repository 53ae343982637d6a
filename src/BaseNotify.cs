using System;
using UnityEngine;
using UnityEngine.UI;

namespace SDK.game
{
    /// <summary>
    /// Badge counter: Init (from the owner, or at Start when no owner called it) counts once, then
    /// counts again whenever a saved value of one of the typeShows types changes, and reports each
    /// count through OnChangeStateNotify and on txtNumber (empty at zero).
    /// </summary>
    public abstract class BaseNotify : MonoBehaviour
    {
        [SerializeField]
        protected USER_DATA_SIMPLE[] typeShows = new USER_DATA_SIMPLE[0];

        [SerializeField]
        private Text txtNumber;

        public Action<int> OnChangeStateNotify;

        protected DataController dataController;

        private void Start()
        {
            if (dataController == null)
            {
                Init(DataController.instance);
            }
        }

        public void Init(DataController dataController)
        {
            this.dataController = dataController;
            OnChangeStateNotify -= ShowNumber;
            OnChangeStateNotify += ShowNumber;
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

        private void ShowNumber(int number)
        {
            txtNumber.text = number > 0 ? number.ToString() : string.Empty;
        }

        protected abstract void UpdateAllData();
    }
}
