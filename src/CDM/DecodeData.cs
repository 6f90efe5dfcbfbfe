namespace DralaDex.CDM
{
    /// <summary>
    /// What is sent to the decoding server: the colour matrix and the language flag.
    /// </summary>
    public class DecodeData
    {
        public IntMatrix ColorMatrix { get; set; }

        public bool Language { get; set; }
    }
}
