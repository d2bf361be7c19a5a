// Enums.Scenes names this same list.
global using Enums = FenveFen;

namespace FenveFen
{
    /// <summary>
    /// The game's scenes in build order: (int)scene is the build index.
    /// </summary>
    public enum Scenes
    {
        StartMaim1,
        Map,
        KuzyaRoom,
        MilaRoom,
        babaKapaRoom,
        generalRoom,
        caterpillarRoom,
        pchelenokRoom,
        piskarPoom,
        tetyaMotyaRoom,
        LuntikRoom,
        MotyaMiniGame,
        RateMeScene
    }
}
