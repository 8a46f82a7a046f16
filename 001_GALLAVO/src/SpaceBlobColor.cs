    /// <summary>
    /// Colors a space blob can take: red, green or blue.
    /// </summary>
    public enum SpaceBlobColor { Red, Green, Blue };
