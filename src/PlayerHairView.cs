/*
 * Shows one hair variant by activating only the object at the chosen index, so an index outside
 * the array hides every variant; RandomizeHair draws an index from 0 to Length - 1.
 */
using UnityEngine;

public class PlayerHairView : MonoBehaviour
{

    [SerializeField]
    private GameObject[] HairGameObject;

    public void ChangeHair(int hairID)
    {
        for (int i = 0; i < HairGameObject.Length; i++)
        {
            HairGameObject[i].SetActive(hairID == i);
        }
    }

    public void RandomizeHair()
    {
        int randHairID = Random.Range(0, HairGameObject.Length);

        for (int i = 0; i < HairGameObject.Length; i++)
        {
            HairGameObject[i].SetActive(randHairID == i);
        }
    }
}
