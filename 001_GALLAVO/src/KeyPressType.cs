    /// <summary>
    /// Kinds of key press: down, up, or down followed by up.
    /// </summary>
    public enum KeyPressType { DOWN, UP, DOWN_UP };
