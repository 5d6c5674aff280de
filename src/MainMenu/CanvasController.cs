/*
 * The main menu canvas: it exposes itself through the static Current and toggles a
 * quit-confirmation popup when Escape is pressed. The popup is created from a prefab under this
 * canvas the first time it is needed and reused after that.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MainMenu
{
	public class CanvasController : MonoBehaviour {

		public static CanvasController Current { get; set; }

		public void Awake () {
			Current = this;
		}

		public	StartButtonController	startButtonController;

		[SerializeField]
		private		GameObject				quitgamePopup;
		private		QuitGamePopupController _quitGamePopupController;
		private		bool					isQuitGamePopupExist;

		public	QuitGamePopupController	quitGamePopupController {
			get { 
				if(_quitGamePopupController == null)
				{
					// Created lazily. Assigning through the setter fills the backing field, so
					// later reads return the same instance.
					GameObject go = Instantiate( quitgamePopup );
					go.transform.parent = transform;
					go.transform.localScale = Vector3.one;

					quitGamePopupController 	  = go.GetComponent<QuitGamePopupController> ();
					isQuitGamePopupExist 	  = true;
				}
				return _quitGamePopupController; 
			}
			set {_quitGamePopupController = value;}
		}

		public void Update()
		{
			UpdateKeyBack ();
		}

		void UpdateKeyBack ()
		{
			// GetKeyUp fires once per release. On Android, Unity also reports the back button as
			// Escape.
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				// Checking isQuitGamePopupExist first avoids creating the popup just to read
				// isOpen. Before the popup exists, the else branch creates it and opens it.
				if(isQuitGamePopupExist && quitGamePopupController.isOpen)
				{
					quitGamePopupController.Close();
				}else{
					quitGamePopupController.Open();
				}
			}
		}
	}
}
