/*
 * On enable, shows the equipped hair, taking its index from the two characters at positions 5 and
 * 6 of the item's resourcePath.
 */
using UnityEngine;
using com.kleberswf.lib.core;

public class PlayerLeisureHairView : MonoBehaviour {

    [SerializeField]
    private PlayerHairView playerHairView;
    

    void OnEnable()
    {
        playerHairView.ChangeHair(int.Parse (((Hair) Singleton<GameManager>.Instance.player.Equipment.GetItem(Item.Category.Hair)).resourcePath.ToString().Substring(5,2)));
    }
}
