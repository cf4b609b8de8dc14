/// <summary>
/// Registers three scene modules, each with the common category and hosted by GroupScene, when any
/// field is first accessed. BackGround uses the Parallaxing component and StarMap a StarMapView,
/// while Constellation registers the plain BaseScene type; Constellation and StarMap share the
/// starmap group name.
/// </summary>
public static class Scenes
{
    public static int BackGround = -254861970;
    public static int Constellation = -1285118541;
    public static int StarMap = -232569462;

    static Scenes()
    {
        Modules.Regis(BackGround, typeof(global::Parallaxing), "BackGround", Modules.COMMON_CATEGORY, "background_anim", "Assets/Hearts/Assets/Background_Anim/Background_Anim_Normal/BackGround.prefab",  typeof(global::GroupScene));
        Modules.Regis(Constellation, typeof(global::BaseScene), "Constellation", Modules.COMMON_CATEGORY, "starmap", "Assets/Hearts/Assets/StarMap/StarMap_Normal/Prefabs/Constellation.prefab",  typeof(global::GroupScene));
        Modules.Regis(StarMap, typeof(LanvaTia.GameKit.StarMap.StarMapView), "StarMap", Modules.COMMON_CATEGORY, "starmap", "Assets/Hearts/Assets/StarMap/StarMap_Normal/Prefabs/StarMap.prefab",  typeof(global::GroupScene));
    }
}
