public enum StimulusType
{
    Target,
    NonTarget,
    Lure
}

public enum NearTransferSet
{
    SetA,
    SetB
}

public enum StimulusImage
{
    Image1,
    Image2,
    Image3
}

public static class NearTransferStimManager
{
    /// <summary>
    /// The image's name within its set.
    /// </summary>
    public static string GetStimulusName(NearTransferSet set, StimulusImage image) => set + "_" + image;
}
