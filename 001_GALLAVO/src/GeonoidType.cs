/// <summary>
/// The three geonoid kinds: mononoid, trinoid and quadranoid.
/// </summary>
public enum GeonoidType { mononoid, trinoid, quadranoid };
