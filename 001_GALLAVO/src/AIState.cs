    /// <summary>
    /// AI behavior states: wander, attack, goHome or idle, in that order.
    /// </summary>
    public enum AIState { wander, attack, goHome, idle };
