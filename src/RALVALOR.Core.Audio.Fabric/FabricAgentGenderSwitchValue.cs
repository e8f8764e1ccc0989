namespace RALVALOR.Core.Audio.Fabric
{
    // WARNING this must be identically mapped on both ends. See https://fabric.audiokinetic.com/api/class_fabric_1_1_game_parameter_value.html#a9309d9c1bc0b377cc8df39f4eee340fa
    // When you make changes here, make sure the serialization remains proper.
    // Even if you change 2 values and it happens to work, in other languages it will not map properly.
    // You must a) remigrate or b) set in Wwise the value back to the old one, then you can arrange as you like
    //
    // Association 1 is the source of truth, Source 0 is maps to the singular value
    // 0 	Source 0 	0
    // 1 	Association 1 	0
    // 2 	Association 1 	2
    // 3 	Source 0 	2
    public enum FabricAgentGenderSwitchValue
    {
        Male,
        Female,
        Mushroom,
        Sick
    }
}
