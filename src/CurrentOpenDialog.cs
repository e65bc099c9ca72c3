using UnityEngine;

/// <summary>
/// Keeps up to ten open dialogs, each with a callback that performs the real closing. Survives
/// scene loads as a single instance.
/// </summary>
public class CurrentOpenDialog : MonoBehaviour
{
		public static CurrentOpenDialog Instance;
	public int mCurrentElement;
		public GameObject[] mOpenDialog;
		public System.Action[] mClosingAction;
	bool[] mClosing;

		void Awake() {
				// A second copy arriving with a new scene destroys itself so the first instance
				// and its arrays are kept.
				if (Instance) {
						DestroyImmediate(gameObject);
				} else {
						DontDestroyOnLoad(gameObject);
						Instance = this;
			mOpenDialog = new GameObject[10];
			mClosingAction =  new System.Action[10];
			mClosing = new bool[10];
			mCurrentElement = 0;
				}
		}

		/// <summary>
		/// Closes the open dialog.
		/// </summary>
		/// <returns><c>true</c>, if open dialog was closed, <c>false</c> otherwise.</returns>
		public bool CloseOpenDialog() {
			// Index -1 means no dialog is open, so this check stops an out-of-range read.
			if(mCurrentElement >= 0) {
				if (CloseOpenDialog(mOpenDialog[mCurrentElement])) {
					return true;
				}
			}
			return false;

		}

		/// <summary>
		/// Closes the open dialog.
		/// </summary>
		/// <returns><c>true</c>, if open dialog was closed, <c>false</c> otherwise.</returns>
		/// <param name="objToClose">Object to close.</param>
		public bool CloseOpenDialog(GameObject objToClose) {
			// Closing only happens when a callback was registered; without one the dialog stays
			// open and false is returned.
			// An unknown or already closed object closes nothing.
			int index = objToClose != null ? FindIndexOfObj(objToClose) : -1;
			if(index >= 0) {
				mCurrentElement = index;
				if(mOpenDialog[mCurrentElement] != null) {
					if(mClosingAction[mCurrentElement] != null) {
						// The callback runs before the panel is hidden and the slot cleared, so it
						// still sees the dialog as open.
						mClosingAction[mCurrentElement] () ;
						Debug.Log ("Close: " + objToClose);
						mOpenDialog[mCurrentElement].SetActive(false);
						mOpenDialog[mCurrentElement] = null;
						mClosingAction[mCurrentElement] = null;
						// The highest slot still open becomes current, or -1 when none is.
						mCurrentElement = System.Array.FindLastIndex(mOpenDialog, dialog => dialog != null);
					} else {
						return false;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns -1 when nothing matches.
		/// </summary>
		private int FindIndexOfObj(GameObject objToClose) {
			for(int i = 0; i < mOpenDialog.Length; i++) {
				if(mOpenDialog[i] == objToClose) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Sets the open dialog.
		/// </summary>
		/// <returns><c>true</c>, if open dialog was set, <c>false</c> otherwise.</returns>
		/// <param name="dialog">Dialog.</param>
		/// <param name="callback">Callback.</param>
		public bool SetOpenDialog(GameObject dialog, System.Action callback) {
			// Takes the first free slot. When all ten are full, the slot at the current index is
			// overwritten.
			for(int i = 0; i < mOpenDialog.Length; i++) {
				if(mOpenDialog[i] == null) {
					mCurrentElement = i;
					break;
				}
			}
			mOpenDialog[mCurrentElement] = dialog;
			mClosingAction [mCurrentElement] = callback;
			return true;
		}
}
