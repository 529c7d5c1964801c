/*
 * Carries the catalog data and state attached to a placeable scene object: its MeshType, category
 * and color classes, light behavior flags, icon names, linked product, and selection and copy
 * flags. Other scripts read these fields; for instance, LightRandomColor checks LightRandomCookie
 * on each color tick. ChangeColor recolors every material listed by ColorTag components beneath
 * the object, inactive ones included.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectData : ShowHideObject {
    public List<GameObject> list_mesureLine = new List<GameObject>();
    /// <summary>
    /// Starts at 0.5; this class only stores the value and never reads it.
    /// </summary>
    public float emissionPercent = 0.5f;
    public MeshType type;
    public SceneClass SceneType;
    public bool  ifQuickSet;

    public BGStyleClass BGstyleClass;
    public TypeClass typeClass;
    public LightClass lightClass;
    public bool ifLightCanHide;
    public FlowerClass mainFlowerClass;
    public BGClass backGroundClass;
    public TStageClass tStageClass;
    public StageClass stageClass;
    public ColorClass _color;
    public TableClass tableClass;

    public 灯光类型 guangShuType;

    public string iconname;

    public string objName;

    public Texture icon;

    public string IconName;

    public bool theParent;
    public bool theChild;

    public bool bChangeAll;

    public GameObject[] LightGos;
    public GameObject[] lightAlphaRecord;
    public GameObject[] LightHideGos;

    /// <summary>
    /// These two stay public fields but are hidden from the Inspector, so they cannot be edited
    /// there.
    /// </summary>
    [HideInInspector]
    public bool randMode;
    [HideInInspector]
    public int group;

    /// <summary>
    /// When true, LightRandomColor gives every child light a random cookie texture each time it
    /// changes color.
    /// </summary>
    public bool LightRandomCookie;
    public bool LightOnlyShow;

    /// <summary>
    /// 对应的产品
    /// </summary>
    public OneChanPin chanPin;
    /// <summary>
    /// 是否是当前选中的
    /// </summary>
    public bool isCurrern;
    /// <summary>
    /// 是否是复制出来的
    /// </summary>
    public bool isCopy;

    /// <summary>
    /// 换颜色：标了 ColorTag 的材质都换成这个颜色
    /// </summary>
    public void ChangeColor(Color col)
    {
        // Passing true includes ColorTag components on inactive children, so hidden parts are
        // recolored too and match once shown.
        foreach (ColorTag colorTag in GetComponentsInChildren<ColorTag>(true))
        {
            foreach (Material mat in colorTag.mat)
            {
                // Skips empty or destroyed slots in the tag's material list; a UnityEngine.Object
                // converts to false in both cases.
                if (mat)
                {
                    mat.color = col;
                }
            }
        }
    }

    /// <summary>
    /// 一键布置时物体的类别
    /// </summary>
    public enum QuickSetType
    {
        None,
        Road,
    }

    /// <summary>
    /// Members take implicit sequential values, and Unity stores enum fields as integers. A new
    /// member therefore belongs at the end; inserting one mid-list would shift every later value
    /// and change what saved objects load as.
    /// </summary>
    public enum MeshType
    {
        None,
        Scene,
        Back_Finished,
        Back_Shape,
        Back_Cloths,
        Stage,
        TStage,
        Table,
        Flower_DIY,
        Flower_Table,
        Flower_Ider,
        Flower_Road,
        Road,
        Road_China,
        Transtion,
        Ider_Obj,
        Ider_Air,
        Ider_Hang,
        Ider_Other,
        Props_Atmosphere,
        Props_Electronic,
        Props_Led,
        Light,
        People,
        Shop,
        MainMenu,
        Web,
        Demo,
        Cloud,
        GoPosition,
        SceneIconObject,
        Myself,
        TextureMaterial,
        Local_Scene,
        Local_BG,
        Local_Stag_TStag,
        Local_Flower,
        Local_Road,
        Local_Table,
        Local_Transition,
        Local_Ider,
        Local_People,
        WuMeiZhuangShi,
        My,
        ChairFlower,
        CloudResource,
        Local_WuMei,
        Word,
        Skybox,
        Carpet,
        CreateObj,
        XingZhuang,
        ZhanQuSheJi,
        Flower_Top,
        Flower_Bg,
        ChinaIder_Obj,
        ChinaIder_Air,
        ChinaIder_Hang,
        ChinaIder_Other,
        ChinaWuMeiZhuangShi,
        Flower_Other,
        Back_FinishedLow,
        Flower_GreenPlants,
        Flower_Petal,
        ChengPinAnLi,
        TwoDText,
        Pic,
        Movie
    }

    public enum SceneClass
    {
        None,
        Indoor,
        Outdoor,
        Square,
    }

    public enum TypeClass
    {
        None,
        R_Iron,
        R_Rome,
        R_Cloth,
        R_Balloon,
        T_Hang,
        T_FlowerHouse,
        T_Arch,
        H_Chandelier,
        H_Balloon,
        H_Lantern,
        H_IderLight,
        Other,
        Local,
        H_Sweetmeats,
        
    }

    public enum TableClass
    {
        /// <summary>
        /// This enum has no None member, so a fresh tableClass defaults to Table, the value 0.
        /// </summary>
        Table,
        Chair,
        Other,
        Office,
    }

    public enum LightClass
    {
        None,
        Dynamic,
        Static,
        dengguangjia,
        RanSeDeng,
        FanSheQiu,
        DaGuangDeng
    }

    public enum FlowerClass
    {
        None,
        Single,
        AFlower,
        Grass,
        Local,
    }

    public enum BGClass
    {
        None,
        BGMain,
        BGSecond,
        BGOutScene,
        BGElement,
        BGOther,
    }

    public enum TStageClass
    {
        None,
        Commen,
        Mirror,
        Personality,
        Local,
    }


    /// <summary>
    /// Has the same members as TStageClass but is a separate type, so a value of one needs a cast
    /// to be assigned to the other.
    /// </summary>
    public enum StageClass
    {
        None,
        Commen,
        Mirror,
        Personality,
        Local,
    }

    public enum ColorClass
    {
        None,
        Red,
        Pink,
        Green,
        Blue,
        Golden,
        Purple,
        Gray,
        White,
        Other,
        Coffee,
        Champagn,
        Orange,
        Yellow
    }

    public enum BGStyleClass
    {
        None,
        European,
        Chinese,
        Nature,
        Simple,
        Luxurious,
        Multicolor,
        Vintage,
        Outdoor,
        Other,
        Ice,
        Ocean,
        Galaxy,
        Marble,
        Fashion,
        INS,
        FairyTale
    }

    /// <summary>
    /// Backs guangShuType, which defaults to the first member 无 when left unset.
    /// </summary>
    public enum 灯光类型
    {
        无,
        光束,
        散光
    }
}
