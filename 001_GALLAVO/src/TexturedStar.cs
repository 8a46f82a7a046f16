/*
 * Holds one star's offset, sprite texture and tint for the star field. The constructor leaves
 * position at zero for the caller to fill in, then picks one of ten star textures at random and a
 * random pale color.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// this is a star using textures
/// and not points
/// </summary>
class TexturedStar
{
    public Vector3 position;
    public Texture2D texture;
    public Color color;

    /// <summary>
    /// Constructor
    /// </summary>
    public TexturedStar()
    {
        position = Vector3.Zero;
        InitTexture();
        // Each channel falls between 0.6 and 1 with full alpha, so stars come out whitish with a
        // slight random tint.
        color = new Color(new Vector4(RNG.GetRandomFloat(.6f,1), RNG.GetRandomFloat(.6f, 1), RNG.GetRandomFloat(.6f, 1), 1));
    }

    /// <summary>
    /// initialize the texture of this star
    /// </summary>
    private void InitTexture()
    {
        int type = RNG.GetRandomInt(1, 10);
        switch (type)
        {
            case 1:
                texture = TextureMgr.GetTextureByName("star-01");
                break;
            case 2:
                texture = TextureMgr.GetTextureByName("star-02");
                break;
            case 3:
                texture = TextureMgr.GetTextureByName("star-03");
                break;
            case 4:
                texture = TextureMgr.GetTextureByName("star-04");
                break;
            case 5:
                texture = TextureMgr.GetTextureByName("star-05");
                break;
            case 6:
                texture = TextureMgr.GetTextureByName("star-06");
                break;
            case 7:
                texture = TextureMgr.GetTextureByName("star-07");
                break;
            case 8:
                texture = TextureMgr.GetTextureByName("star-08");
                break;
            case 9:
                texture = TextureMgr.GetTextureByName("star-09");
                break;
            // Any value other than 1 to 9 lands here, so star-10 is chosen whether or not
            // GetRandomInt can return 10.
            default:
                texture = TextureMgr.GetTextureByName("star-10");
                break;
        }
    }
}
