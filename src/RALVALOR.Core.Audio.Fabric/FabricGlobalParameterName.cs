namespace RALVALOR.Core.Audio.Fabric
{
    // WARNING in Fabric, some of these are mapped to the value 0->1 range. Ensure if/when they are, the mapping is halted/resumed
    // here, and the serialization here. EG Call.. GameParameterValue.SetRTPCInterpolated(FabricSwitchName.TribeFear, invert01(TribeFear.Value)); 
    // for one half, and SetRTPC(int, float, 0.5f) for the other (or whatever it's called) 
    public enum FabricGlobalParameterName
    {
        TribeFear = 0,
        TribeDiscontent = 1,
        TribeCohesion = 2,
        AgentsInDanger = 3,
        CameraDistance = 4,
    }
}
