/*
 * Cycles screen objects in a loop: once the summed frame time passes screenDuration, the current
 * object is hidden and the next one shown, so with three screens index 2 wraps to 0. It starts
 * from index 0.
 */
using UnityEngine;

public class GameRoomScreenView : MonoBehaviour {

    [SerializeField]
    private GameObject[] screenGameObject;    

    private int currentScreenID;
    public float screenDuration;
    private float currentDuration;

	// Update is called once per frame
	void Update () {
	    
        if ((currentDuration += Time.deltaTime) > screenDuration)
        {
            screenGameObject[currentScreenID].SetActive(false);
            currentScreenID = (currentScreenID + 1) % screenGameObject.Length;
            screenGameObject[currentScreenID].SetActive(true);
            currentDuration = 0f;
        }

    }
}
