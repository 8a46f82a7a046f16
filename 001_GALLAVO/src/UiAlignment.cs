    /// <summary>
    /// Anchor points for placing UI elements: left, right or center combined with top, middle or
    /// bottom.
    /// </summary>
    public enum UiAlignment { LEFT_TOP, LEFT_MID, LEFT_BOTTOM, RIGHT_TOP, RIGHT_MID, RIGHT_BOTTOM, CENTER_TOP, CENTER_MID, CENTER_BOTTOM }
