using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Makes the bright parts of the scene glow. BeginDraw sends the frame's drawing to a render target,
/// and Draw, run by base.Draw in the game, copies that scene to the screen with a blurred copy of
/// its bright parts added on top. Everything drawn after base.Draw goes straight to the screen and
/// is not bloomed. While Visible is false, BeginDraw changes nothing and Draw is not called.
///
/// The bright parts are found and blurred with sprite batches alone: the scene is scaled down to
/// half size, the threshold is subtracted from every pixel (what stays above it is the bright
/// part), and that is scaled down twice more and spread over neighbouring pixels. Scaling it back
/// up with linear filtering softens it further.
/// </summary>
public class BloomComponent : DrawableGameComponent
{
    #region Variables
    private SpriteBatch spriteBatch;
    private Texture2D pixel;

    private RenderTarget2D sceneRenderTarget;
    private RenderTarget2D renderTarget1;   //half size
    private RenderTarget2D renderTarget2;   //quarter size
    private RenderTarget2D renderTarget3;   //eighth size
    private RenderTarget2D renderTarget4;   //eighth size, blurred

    /// <summary>
    /// Brightness, from 0 to 1, below which a pixel does not glow.
    /// </summary>
    private float bloomThreshold;
    /// <summary>
    /// How strongly the glow is added, and how bright the scene itself is drawn.
    /// </summary>
    private float bloomIntensity;
    private float baseIntensity;

    /// <summary>
    /// Output = destination - source, clamped at 0, on the colour channels.
    /// </summary>
    private static BlendState subtractBlend = new BlendState
    {
        ColorSourceBlend = Blend.One,
        ColorDestinationBlend = Blend.One,
        ColorBlendFunction = BlendFunction.ReverseSubtract,
        AlphaSourceBlend = Blend.Zero,
        AlphaDestinationBlend = Blend.One
    };

    /// <summary>
    /// Output = destination + source, ignoring alpha, so a tint scales what is added.
    /// </summary>
    private static BlendState addBlend = new BlendState
    {
        ColorSourceBlend = Blend.One,
        ColorDestinationBlend = Blend.One,
        AlphaSourceBlend = Blend.One,
        AlphaDestinationBlend = Blend.One
    };
    #endregion

    #region Constructors
    public BloomComponent(Game game)
        : base(game)
    {
        SetBloomMainMenu();
    }
    #endregion

    #region Settings
    public void SetBloomMainMenu()
    {
        bloomThreshold = 0.25f;
        bloomIntensity = 1.25f;
        baseIntensity = 1.0f;
    }

    public void SetBloomInGameAlive()
    {
        bloomThreshold = 0.5f;
        bloomIntensity = 1.0f;
        baseIntensity = 1.0f;
    }

    /// <summary>
    /// The scene behind the death screen is dimmed and glows more.
    /// </summary>
    public void SetBloomInGameDead()
    {
        bloomThreshold = 0.25f;
        bloomIntensity = 1.5f;
        baseIntensity = 0.5f;
    }
    #endregion

    #region Load Methods
    /// <summary>
    /// The targets match the back buffer as it is now. The game builds a new component after every
    /// change of screen mode.
    /// </summary>
    protected override void LoadContent()
    {
        spriteBatch = new SpriteBatch(GraphicsDevice);

        pixel = new Texture2D(GraphicsDevice, 1, 1);
        pixel.SetData(new Color[] { Color.White });

        PresentationParameters pp = GraphicsDevice.PresentationParameters;
        int width = pp.BackBufferWidth;
        int height = pp.BackBufferHeight;
        SurfaceFormat format = pp.BackBufferFormat;

        // The scene target needs a depth buffer, because the 3D scene is drawn into it.
        sceneRenderTarget = new RenderTarget2D(GraphicsDevice, width, height, false, format,
                                               pp.DepthStencilFormat, pp.MultiSampleCount,
                                               RenderTargetUsage.DiscardContents);

        renderTarget1 = new RenderTarget2D(GraphicsDevice, width / 2, height / 2, false, format, DepthFormat.None);
        renderTarget2 = new RenderTarget2D(GraphicsDevice, width / 4, height / 4, false, format, DepthFormat.None);
        renderTarget3 = new RenderTarget2D(GraphicsDevice, width / 8, height / 8, false, format, DepthFormat.None);
        renderTarget4 = new RenderTarget2D(GraphicsDevice, width / 8, height / 8, false, format, DepthFormat.None);
    }
    #endregion

    #region Draw Methods
    /// <summary>
    /// Called first in every frame's Draw, before the screen is cleared.
    /// </summary>
    public void BeginDraw()
    {
        if (Visible)
        {
            GraphicsDevice.SetRenderTarget(sceneRenderTarget);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        // Half size, then only what lies above the threshold.
        DrawTarget(sceneRenderTarget, renderTarget1);
        float t = bloomThreshold;
        spriteBatch.Begin(SpriteSortMode.Deferred, subtractBlend);
        spriteBatch.Draw(pixel, new Rectangle(0, 0, renderTarget1.Width, renderTarget1.Height), new Color(t, t, t));
        spriteBatch.End();

        // Quarter and eighth size.
        DrawTarget(renderTarget1, renderTarget2);
        DrawTarget(renderTarget2, renderTarget3);

        // Spread each pixel over its neighbours: four copies, one pixel apart, a quarter each.
        GraphicsDevice.SetRenderTarget(renderTarget4);
        GraphicsDevice.Clear(Color.Black);
        spriteBatch.Begin(SpriteSortMode.Deferred, addBlend, SamplerState.LinearClamp, null, null);
        Color quarter = new Color(0.25f, 0.25f, 0.25f, 0.25f);
        spriteBatch.Draw(renderTarget3, new Vector2(-1, -1), quarter);
        spriteBatch.Draw(renderTarget3, new Vector2(1, -1), quarter);
        spriteBatch.Draw(renderTarget3, new Vector2(-1, 1), quarter);
        spriteBatch.Draw(renderTarget3, new Vector2(1, 1), quarter);
        spriteBatch.End();

        // The scene, then the glow added over it: half the wide eighth-size blur and half the
        // tighter quarter-size copy. A tint cannot pass 1, so an intensity above 1 adds the glow
        // again for the rest.
        GraphicsDevice.SetRenderTarget(null);
        Rectangle screen = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, null, null);
        spriteBatch.Draw(sceneRenderTarget, screen, new Color(baseIntensity, baseIntensity, baseIntensity));
        spriteBatch.End();

        spriteBatch.Begin(SpriteSortMode.Deferred, addBlend, SamplerState.LinearClamp, null, null);
        for (float intensity = bloomIntensity; intensity > 0; intensity -= 1)
        {
            float i = MathHelper.Min(intensity, 1);
            spriteBatch.Draw(renderTarget4, screen, new Color(i, i, i) * 0.5f);
            spriteBatch.Draw(renderTarget2, screen, new Color(i, i, i) * 0.5f);
        }
        spriteBatch.End();

        base.Draw(gameTime);
    }

    /// <summary>
    /// Draws one target stretched over the whole of another.
    /// </summary>
    private void DrawTarget(Texture2D source, RenderTarget2D destination)
    {
        GraphicsDevice.SetRenderTarget(destination);
        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, null, null);
        spriteBatch.Draw(source, new Rectangle(0, 0, destination.Width, destination.Height), Color.White);
        spriteBatch.End();
    }
    #endregion
}
