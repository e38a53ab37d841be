/*
 * Drives the player's own model. GameEventsManager item changes are routed by category to the
 * hair, boots, facial-hair or training-kit setters, while dumbbell and ball events toggle props.
 * Ball visibility listens to both GameEventsManager and MatchEventsManager through one handler.
 * The two Reset methods push a full outfit through the same routing, so hair parsing and texture
 * folders match event-driven changes.
 */
using UnityEngine;

namespace Soccer
{
public class PlayerModelView : MonoBehaviour {

    public GameObject[] DumbbellGameObject;
    public PlayerHairView[] PlayerHairView;
    public Material FaceMaterial;
    public Material BodyMaterial;
    public Material ShoesMaterial;
    public GameObject BallGameObject;

    void OnEnable()
    {
        GameEventsManager.OnChangeModel += OnChangeModelHandler;
        GameEventsManager.OnDumbbellChanged += OnDumbbellChangedHandler;
        GameEventsManager.OnSetActiveBall += OnSetActiveBall;
        MatchEventsManager.OnSetActiveBall += OnSetActiveBall;
    }

    void OnDisable()
    {
        GameEventsManager.OnChangeModel -= OnChangeModelHandler;
        GameEventsManager.OnDumbbellChanged -= OnDumbbellChangedHandler;
        MatchEventsManager.OnSetActiveBall -= OnSetActiveBall;
        GameEventsManager.OnSetActiveBall -= OnSetActiveBall;
    }

    public void OnDumbbellChangedHandler(bool val)
    {
        SetActiveDumbbell(val);
    }

    public void OnChangeModelHandler(Item.Category category, string resourcePath)
    {
        if (category == Item.Category.Hair)
        {
            // Takes the two characters at positions 5–6 of the path as the hair index; a path
            // shorter than seven characters, or non-digits there, makes Substring or int.Parse
            // throw.
            ChangeHair(int.Parse(resourcePath.Substring(5, 2)));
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
            ChangeTrainingKit(resourcePath);
        }
    }
    
    public void SetActiveDumbbell(bool isActive)
    {
        for (int i = 0; i < DumbbellGameObject.Length; i++)
        {
            // Empty slots in the array are skipped instead of throwing.
            if (DumbbellGameObject[i] != null)
            {
                DumbbellGameObject[i].SetActive(isActive);
            }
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

    /// <summary>
    /// Training kit and jersey both write BodyMaterial from different folders, so whichever is
    /// called last is the one shown.
    /// </summary>
    public void ChangeTrainingKit(string textureName)
    {
        BodyMaterial.mainTexture = Resources.Load<Texture>("Texture/texture/" + textureName);
    }

    public void ChangeJersey(string textureName)
    {
        BodyMaterial.mainTexture = Resources.Load<Texture>("Texture/jersey/" + textureName);
    }

    public void OnSetActiveBall(bool val)
    {
        BallGameObject.SetActive(val);
    }


    public void ResetMainModel(Hair hair, FacialHair facialHair, TrainingKit trainingKit, Boots boots)
    {
        // Each item goes through OnChangeModelHandler, so its category picks the folder. The four
        // writes touch separate materials or hair objects, so their order does not matter here.
        OnChangeModelHandler(Item.Category.Hair, hair.resourcePath.ToString());
        OnChangeModelHandler(Item.Category.FacialHair, facialHair.resourcePath.ToString());
        OnChangeModelHandler(Item.Category.TrainingKit, trainingKit.resourcePath.ToString());
        OnChangeModelHandler(Item.Category.Boots, boots.resourcePath.ToString());
    }

    /// <summary>
    /// Same as ResetMainModel, except the body texture comes from the jersey folder by path instead
    /// of from a training kit item.
    /// </summary>
    public void ResetMatchModel(Hair hair, FacialHair facialHair, string jerseyPath, Boots boots)
    {
        OnChangeModelHandler(Item.Category.Hair, hair.resourcePath.ToString());
        OnChangeModelHandler(Item.Category.FacialHair, facialHair.resourcePath.ToString());
        ChangeJersey(jerseyPath);
        OnChangeModelHandler(Item.Category.Boots, boots.resourcePath.ToString());
    }


}
}
