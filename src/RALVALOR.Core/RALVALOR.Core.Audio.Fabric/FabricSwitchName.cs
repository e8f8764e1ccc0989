namespace RALVALOR.Core.Audio.Fabric
{
    // WARNING this needs to be identically mapped on both ends. See https://fabric.audiokinetic.com/api/class_fabric_1_1_switch_name.html#ae9a44b7db356efb0c79b223080225720
    // Again, ensure the serializaion here is correct, even if it happens to work properly in .NET / Wwise
    public enum FabricSwitchName
    {
        Agents_SurfaceType = 1,
        Agents_Gender = 2,
        Tiles_SurfaceType = 3,
        Tentacles_Type = 100,
        Buildings_State = 200,
        Caravans_Type = 300,
        Caravans_Moving = 301,
        Caravans_Stopped = 302
    }
}
