using UnityEngine;

public class GoBack : MonoBehaviour {

    public GoToScript mGTS;

	// Use this for initialization
	void Start ()
    {
        mGTS = GetComponent<GoToScript>();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetKeyUp(KeyCode.Escape))
        {
            // An open dialog takes the back key first; navigation happens only when nothing was
            // closed.
            if (!CurrentOpenDialog.Instance.CloseOpenDialog())
            {

                if (mGTS)
                {
                    mGTS.GoToScene1(false);
                }

            }
        }
	}
}
