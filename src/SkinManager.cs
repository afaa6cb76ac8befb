/*
 * Applies one saved colour skin to six sprite-resolved body parts on Start. The "Skins" key
 * chooses the set: 0, or any value outside 1 to 5, leaves the resolvers as authored, and 1 to 5
 * each call one colour method. Each colour method sends every part through ChangeSkin, which sets
 * a category named after the part and a shared label, then resolves the sprite at once.
 */
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
public class SkinManager : MonoBehaviour
{
    [SerializeField]
    private SpriteResolver Head;
    [SerializeField]
    private SpriteResolver Body;
    [SerializeField]
    private SpriteResolver Left_Hand;
    [SerializeField]
    private SpriteResolver Right_Hand;
    [SerializeField]
    private SpriteResolver Left_Leg;
    [SerializeField]
    private SpriteResolver Right_Leg;
    /// <summary>
    /// Serialized, but overwritten in Start from PlayerPrefs; GetInt returns 0, the default skin,
    /// when no key exists.
    /// </summary>
    [SerializeField]
    private int SkinNo;
    void Start()
    {
        SkinNo= PlayerPrefs.GetInt("Skins"); 
        SetSkin();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    private void SetSkin()
    {
        // An if chain instead of a lookup: SkinNo 3 reaches PinkSkin, while 6 or -1 matches no
        // branch and changes no part.
        if(SkinNo==0)
        {
            //Default
        }
        
        else if(SkinNo==1)
        {
            BlueSkin(); 
        }
        else if(SkinNo==2)
        {
            GreenSkin();
        }
        else if(SkinNo==3)
        {
            PinkSkin();
        }
        else if (SkinNo==4)
        {
            PurpleSkin();
        }
        else if(SkinNo ==5)
        {
            YellowSkin();
        }
    }


    /// <summary>
    /// Resolving right after setting the category and label makes the renderer show the new sprite
    /// at once instead of waiting for the resolver's own update.
    /// </summary>
    public void ChangeSkin(SpriteResolver Resolver,string Category, string Label)
    {
        Resolver.SetCategoryAndLabel(Category, Label);
        Resolver.ResolveSpriteToSpriteRenderer();
    }



    /// <summary>
    /// Each category string repeats its part's field name, and all six parts get the same label, so
    /// the whole body changes together.
    /// </summary>
    public void BlueSkin()
    {
        ChangeSkin(Head, "Head", "Blue");
        ChangeSkin(Body, "Body", "Blue");
        ChangeSkin(Left_Hand, "Left_Hand", "Blue");
        ChangeSkin(Right_Hand, "Right_Hand", "Blue");
        ChangeSkin(Left_Leg, "Left_Leg", "Blue");
        ChangeSkin(Right_Leg, "Right_Leg", "Blue");

    }
    public void GreenSkin()
    {
        ChangeSkin(Head, "Head", "Green");
        ChangeSkin(Body, "Body", "Green");
        ChangeSkin(Left_Hand, "Left_Hand", "Green");
        ChangeSkin(Right_Hand, "Right_Hand", "Green");
        ChangeSkin(Left_Leg, "Left_Leg", "Green");
        ChangeSkin(Right_Leg, "Right_Leg", "Green");
    }
    public void PinkSkin()
    {
        ChangeSkin(Head, "Head", "Pink");
        ChangeSkin(Body, "Body", "Pink");
        ChangeSkin(Left_Hand, "Left_Hand", "Pink");
        ChangeSkin(Right_Hand, "Right_Hand", "Pink");
        ChangeSkin(Left_Leg, "Left_Leg", "Pink");
        ChangeSkin(Right_Leg, "Right_Leg", "Pink");
    }
    public void PurpleSkin()
    {
        ChangeSkin(Head, "Head", "Purple");
        ChangeSkin(Body, "Body", "Purple");
        ChangeSkin(Left_Hand, "Left_Hand", "Purple");
        ChangeSkin(Right_Hand, "Right_Hand", "Purple");
        ChangeSkin(Left_Leg, "Left_Leg", "Purple");
        ChangeSkin(Right_Leg, "Right_Leg", "Purple");
    }
    public void YellowSkin()
    {
        ChangeSkin(Head, "Head", "Yelllow");
        ChangeSkin(Body, "Body", "Yelllow");
        ChangeSkin(Left_Hand, "Left_Hand", "Yelllow");
        ChangeSkin(Right_Hand, "Right_Hand", "Yelllow");
        ChangeSkin(Left_Leg, "Left_Leg", "Yelllow");
        ChangeSkin(Right_Leg, "Right_Leg", "Yelllow");
    }
}
