/*
 * Restyles the opponent model from match events. Item changes are routed by category to the hair,
 * boots, facial-hair or jersey setters, and each camera-position event hides the hair. The texture
 * setters load from Resources by folder plus name and assign the result to one material field,
 * while hair changes go to every PlayerHairView.
 */
using UnityEngine;

namespace Soccer
{
public class EnemyModelView : MonoBehaviour {
    public PlayerHairView[] PlayerHairView;
    public Material FaceMaterial;
    public Material BodyMaterial;
    public Material ShoesMaterial;

    void OnEnable()
    {
        // Paired with the removals in OnDisable, so the static events stop calling this view once
        // it is disabled.
        MatchEventsManager.OnChangeEnemyModel += OnChangeModelHandler;
        MatchEventsManager.OnSetCameraPosition += OnSetCameraPosition;
        
    }

    void OnDisable()
    {
        MatchEventsManager.OnChangeEnemyModel -= OnChangeModelHandler;
        MatchEventsManager.OnSetCameraPosition -= OnSetCameraPosition;
    }

    public void OnSetCameraPosition(MatchCameraPosition matchCameraPosition)
    {
        RandomizeModel();
    }

    public void OnChangeModelHandler(Item.Category category, string resourcePath)
    {
        if (category == Item.Category.Hair)
        {
            // The hair index is the two characters at positions 5–6 of the path, so those must be
            // digits or int.Parse throws.
            ChangeHair(int.Parse (resourcePath.Substring(5, 2)));
        }
        else if (category == Item.Category.Boots)
        {
            ChangeShoes(resourcePath);
        }
        else if (category == Item.Category.FacialHair)
        {
            ChangeFace(resourcePath);
        }
        else if (category == Item.Category.TrainingKit)
        {
            ChangeJersey(resourcePath);
        }
    }

    public void ChangeHair(int hairID)
    {
        for (int i = 0; i < this.PlayerHairView.Length; i++)
        {
            this.PlayerHairView[i].ChangeHair(hairID);
        }
    }

    public void ChangeShoes(string textureName)
    {
        ShoesMaterial.mainTexture = Resources.Load<Texture>("Texture/boots/" + textureName);
    }

    public void ChangeFace(string textureName)
    {
        FaceMaterial.mainTexture = Resources.Load<Texture>("Texture/facial_hair/" + textureName);
    }

    public void ChangeJersey(string textureName)
    {
        Debug.Log("Enemy: " + textureName);
        BodyMaterial.mainTexture = Resources.Load<Texture>("Texture/jersey/" + textureName);
    }

    public void ResetModel(string jerseyPath)
    {
        ChangeJersey(jerseyPath);

    }

    public void RandomizeModel()
    {
        // -1 matches no index, so every hair object is hidden.
        ChangeHair(-1);
    }
}
}
