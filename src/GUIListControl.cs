/*
 * Manages a UI list whose rows are children of listTrans, each carrying a GUIListItem. It
 * instantiates rows, wires their click events back to itself, tracks the selected rows and deletes
 * them on request. The selection is held as child indices, so it matches the right rows only while
 * children are not reordered or removed outside OnRemoveBtnPressed. The remove button is shown
 * only when listTrans has children, but that check runs only when Awake or OnListChanged runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ZenreVia.MapTool {
    public class GUIListControl : MonoBehaviour {
        [SerializeField]
        GameObject listItemPrefab;
        [SerializeField]
        Transform listTrans;
        [SerializeField]
        GameObject removeBtn;
        [SerializeField]
        UnityEvent addEvent;
        [SerializeField]
        UnityEvent removeEvent;

        /// <summary>
        /// Holds the sibling indices of the selected rows, in the order they were selected.
        /// </summary>
        List<int> selection = new List<int> ();

        public GameObject Prefab {
            get {
                return listItemPrefab;
            }
            set {
                listItemPrefab = value;
            }
        }
        public Transform ListTrans {
            get {
                return listTrans;
            }
            set {
                listTrans = value;
            }
        }
        public GameObject RemoveBtn {
            get {
                return removeBtn;
            }
            set {
                removeBtn = value;
            }
        }
        public UnityEvent AddEvent {
            get {
                return addEvent;
            }
        }
        public UnityEvent RemoveEvent {
            get {
                return removeEvent;
            }
        }

        void Awake () {
            SetButtonStates ();
        }

        void SetButtonStates () {
            removeBtn.SetActive (listTrans.childCount != 0);
        }

        public void OnListChanged () {
            SetButtonStates ();
        }
        public void OnAddBtnPressed () {
            // A null argument tells the row to create fresh data rather than bind existing data.
            AddItem (null);
        }
        public GameObject AddItem (object args) {
            GameObject itemInstance = Instantiate (listItemPrefab, Vector3.zero, Quaternion.identity);
            // Passing false keeps the prefab's local layout instead of its world position.
            itemInstance.transform.SetParent (listTrans, false);
            itemInstance.GetComponent<GUIListItem> ().OnSelect.AddListener (OnItemSelect);
            itemInstance.GetComponent<GUIListItem> ().OnToggleSelect.AddListener (OnItemToggleSelect);

            // Runs after parenting so the item can read its sibling index, as LayerGUI does for
            // its default name.
            itemInstance.GetComponent<GUIListItem> ().OnListItemCreate (args);

            addEvent.Invoke ();
            return itemInstance;
        }
        public void OnRemoveBtnPressed () {
            List<GUIListItem> markForDelete = new List<GUIListItem> ();
            // All rows are looked up by index before any is deleted.
            foreach (int index in selection) {
                markForDelete.Add (listTrans.GetChild (index).GetComponent<GUIListItem> ());
            }
            foreach (GUIListItem item in markForDelete) {
                item.OnListItemDelete ();
                // Object.Destroy removes each row at the end of the current frame.
                Destroy (item.gameObject);
            }
            ClearSelection ();
            removeEvent.Invoke ();
        }

        void OnItemSelect (int index) {
            for (int i = 0, s = listTrans.childCount; i < s; i++) {
                // A plain click selects only the clicked row: index 2 among four rows highlights
                // child 2 alone, and the selection becomes [2].
                listTrans.GetChild (i).GetComponent<GUIListItem> ().IsSelected = index == i;
            }
            selection.Clear ();
            selection.Add (index);
        }
        public void ClearSelection () {
            selection.Clear ();
            for (int i = 0, s = listTrans.childCount; i < s; i++) {
                listTrans.GetChild (i).GetComponent<GUIListItem> ().IsSelected = false;
            }
        }

        void OnItemToggleSelect (int index) {
            // A shift-click toggles membership: with [0, 2], toggling 2 gives [0] and toggling 3
            // gives [0, 3]. Every row's highlight is then reset from the list.
            if (selection.Contains (index)) {
                selection.Remove (index);
            }
            else {
                selection.Add (index);
            }

            for (int i = 0, s = listTrans.childCount; i < s; i++) {
                listTrans.GetChild (i).GetComponent<GUIListItem> ().IsSelected = selection.Contains (i);
            }
        }
    }
}
