/*
 * Models a jump gate: three rings and a cone that spin about the gate's position, three blinking
 * point lights that orbit with the cone, and a translucent glow quad laid over each ring. Rotation
 * angles, scales, models, the glow effect and vertex buffer, the light texture and light offsets
 * are static, so every gate shares them and spins in step, while position, destination, light
 * timer and light scale belong to each gate. A gate stays inactive until Spawn sets its
 * destination and name and hashes it into the spatial hash. Each frame Update advances the shared
 * angles and the light blink, and DrawRings, DrawRingGlow and DrawLights render using those
 * angles.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GAME
{
    public class JumpGate : GameObject
    {
        /// <summary>
        /// Defaults to -1, which Spawn treats as out of range and labels the gate "Offline
        /// JumpGate".
        /// </summary>
        public int destinationZoneIndex;
        public Vector3 destinationPosition;
        public Rank minRankToActivate;

        /// <summary>
        /// Shared by all gates, but reassigned from ModelMgr by every constructor call.
        /// </summary>
        private static Model coneModel;
        private static Model ringModel;
        public static float coneScale;
        public static float ringScaleInner, ringScaleMid, ringScaleOuter;
        /// <summary>
        /// Angles in radians, kept in [0, 2π) by Update; being static, they are shared by every
        /// gate.
        /// </summary>
        public static float coneRotation;
        public static float ringRotationInner, ringRotationMid, ringRotationOuter;
        public static float rotationRate;

        /// <summary>
        /// Light offsets in the gate's local space; DrawLights turns them with coneRotation, so the
        /// lights orbit with the cone.
        /// </summary>
        private static Vector3[] pointLightPositions;
        private float lightTimer;
        private float lightScale;
        /// <summary>
        /// With a 600 period, Update reverses the light's growth direction every 600 time units.
        /// </summary>
        private static float lightBlinkPeriod;  //how often the light blinks, 5000=every 5 secs
        private static Texture2D texture;
        private static Color lightColor;
        /// <summary>
        /// +1 while the light sprite grows, -1 while it shrinks; flipped by Update at the end of
        /// each blink period.
        /// </summary>
        private float scaleDirection;
        public bool isBroken;

        private static VertexBuffer vBuffer;
        private static BasicEffect basicEffect;
        private static Vector3 projectedPosition;
        private static Vector2 position2d;
        private static Matrix lightTransformMatrix;

        /// <summary>
        /// Every construction resets the shared statics (scales, angles, light offsets), so all
        /// gates snap back to angle 0 when one more is built. The texture, glow effect and vertex
        /// buffer are only created on first use.
        /// </summary>
        public JumpGate()
        {
            destinationZoneIndex = -1;
            destinationPosition = Vector3.Zero;
            minRankToActivate = Rank.Recruit;

            coneModel = ModelMgr.GetRefToModelByName("portal-cones");
            ringModel = ModelMgr.GetRefToModelByName("portal-ring");
            coneScale = 10000.0f;
            ringScaleInner = 7000.0f;
            ringScaleMid = 8500.0f;
            ringScaleOuter = 10000.0f;
            coneRotation = 0.0f;
            ringRotationInner = 0.0f;
            ringRotationMid = 0.0f;
            ringRotationOuter = 0.0f;
            rotationRate = 0.0008f;

            this.name = "JumpGate";

            // Matches the outer ring and cone scale of 10000.
            this.collisionRadius = 10000;

            // Stays inactive until Spawn is called.
            active = false;

            pointLightPositions = new Vector3[3];
            pointLightPositions[0] = new Vector3(6000.0f, 0.0f, 3200.0f);
            pointLightPositions[1] = new Vector3(-6000.0f, 0.0f, 3200.0f);
            pointLightPositions[2] = new Vector3(0f, 0.0f, -7000.0f);
            lightTimer = 0f;
            lightScale = 1.25f;
            lightBlinkPeriod = 600f;
            lightColor = Color.Red;
            scaleDirection = 1.0f;
            if (texture == null)
            {
                texture = TextureMgr.GetTextureByName("projectile-03");
                // Origin is only set the first time the texture loads; it holds the sprite's
                // centre so DrawLights centres each light on its projected point.
                origin.X = texture.Width / 2;
                origin.Y = texture.Height / 2;
            }

            InitBasicEffect();
            InitVertexBuffer();
        }

        /// <summary>
        /// Builds the glow effect once for all gates: textured, unlit by vertex colour, drawn at
        /// 40% opacity.
        /// </summary>
        void InitBasicEffect()
        {
            if (basicEffect == null)
            {
                basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
                basicEffect.VertexColorEnabled = false;
                basicEffect.TextureEnabled = true;
                basicEffect.Alpha = 0.4f;
                basicEffect.Texture = TextureMgr.GetTextureByName("projectile-02");
            }
        }

        /// <summary>
        /// Builds one unit quad in the XZ plane spanning -1 to 1, which DrawRingGlow scales by each
        /// ring's scale; at the inner scale of 7000 it spans 14000 units.
        /// </summary>
        void InitVertexBuffer()
        {
            float y = 0.0f;

            if (vBuffer == null)
            {
                // Six vertices make two triangles that share the diagonal from (-1,-1) to (1,1) in
                // XZ; texture coordinates map the full 0 to 1 texture across the quad.
                VertexPositionTexture[] data = new VertexPositionTexture[(3 * 2)];
                //first triangle xyz = (-1.0f,0.0f,-1.0f), (1.0f,0.0f,1.0f), (-1.0f,0.0f,1.0f)
                data[0] = new VertexPositionTexture(new Vector3(-1.0f, y, -1.0f), new Vector2(0.0f, 0.0f));
                data[1] = new VertexPositionTexture(new Vector3(1.0f, y, 1.0f), new Vector2(1.0f, 1.0f));
                data[2] = new VertexPositionTexture(new Vector3(-1.0f, y, 1.0f), new Vector2(0.0f, 1.0f));
                //second triangle xyz = (-1.0f,0.0f,-1.0f), (1.0f,0.0f,-1.0f), (1.0f,0.0f,1.0f)
                data[3] = new VertexPositionTexture(new Vector3(-1.0f, y, -1.0f), new Vector2(0.0f, 0.0f));
                data[4] = new VertexPositionTexture(new Vector3(1.0f, y, -1.0f), new Vector2(1.0f, 0.0f));
                data[5] = new VertexPositionTexture(new Vector3(1.0f, y, 1.0f), new Vector2(1.0f, 1.0f));

                vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), data.Length, BufferUsage.None);
                vBuffer.SetData<VertexPositionTexture>(data);
            }
        }

        /// <summary>
        /// Places the gate and picks its label. A broken gate always gets the damaged label.
        /// Otherwise an index outside the star map's node list, such as -1, gives "Offline
        /// JumpGate", and a valid index uses that node's name. The position is set before the gate
        /// is hashed, so it is hashed at its new place.
        /// </summary>
        public void Spawn(Vector3 position, int destinationZoneIndex, Vector3 destinationPosition, Rank minRankToActivate, bool broken)
        {
            this.position = position;
            position.Y = -10000f;
            this.destinationZoneIndex = destinationZoneIndex;
            this.destinationPosition = destinationPosition;
            this.minRankToActivate = minRankToActivate;
            this.active = true;
            // Restarting the timer starts a fresh blink period for this gate.
            lightTimer = 0f;
            if (broken == true)
            {
                isBroken = true;
                this.name = "Jumpgate to: Sol" + Environment.NewLine + "<Damaged>";
            }
            else if (destinationZoneIndex < 0 || destinationZoneIndex >= StarMapScreen.starMap.nodes.Count())
            {
                this.name = "Offline JumpGate";
            }
            else
            {
                this.name = "JumpGate to:" + Environment.NewLine + StarMapScreen.starMap.nodes[destinationZoneIndex].name;
            }

            // Called last, after position and name are final.
            SpatialHashManager.HashJumpGate(this);
        }

        /// <summary>
        /// Does nothing for broken gates, so their rings stay still and their lights stop blinking.
        /// Being static, the angles advance once for each gate whose Update runs in a frame.
        /// </summary>
        public void Update()
        {
            if (!isBroken)
            {
                // At 0.0008 radians per unit of elapsed time, a full turn of 2π takes about 7854
                // units, roughly 7.9 seconds if elapsed time is in milliseconds, as the blink
                // period's comment suggests.
                coneRotation += rotationRate * Globals.timeElapsed;
                ringRotationInner += rotationRate * Globals.timeElapsed;
                ringRotationMid += rotationRate * Globals.timeElapsed;
                ringRotationOuter += rotationRate * Globals.timeElapsed;

                coneRotation %= MathHelper.TwoPi;
                ringRotationInner %= MathHelper.TwoPi;
                ringRotationMid %= MathHelper.TwoPi;
                ringRotationOuter %= MathHelper.TwoPi;

                lightTimer += Globals.timeElapsed;
                // Example: from 1.25 growing at 0.001 per unit, after 600 units the scale is about
                // 1.85. The direction then flips and the scale is set to -1, which shrinks towards
                // about -1.6 before the next flip resets it to +1.
                lightScale += Globals.timeElapsed * 0.001f * scaleDirection;
                if (lightTimer > lightBlinkPeriod)
                {
                    lightTimer = 0f;
                    scaleDirection *= -1f;
                    lightScale = scaleDirection;
                }
            }
        }

        /// <summary>
        /// Draws the same ring model three times and the cone once. Each pass rewrites the mesh
        /// effects' World before mesh.Draw, because the model's effects are shared between passes
        /// and keep the last settings. The inner ring is stood up 90° about X and spun backwards
        /// about Y. The middle ring spins about Z, the outer about X, and the cone about Y.
        /// </summary>
        public void DrawRings()
        {
            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleInner) * Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationY(-ringRotationInner) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleMid) * Matrix.CreateRotationZ(ringRotationMid) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleOuter) * Matrix.CreateRotationX(ringRotationOuter) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in coneModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(coneScale) * Matrix.CreateRotationY(coneRotation) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Uses the same world matrices as DrawRings, so each glow quad stays fixed to its ring as
        /// it turns. Each draw uses the pass applied last in the loop before it.
        /// </summary>
        public void DrawRingGlow()
        {
            //projects 3 small quads aligned to the 3 inner rings and with the same transform matrices so that they always look the same
            basicEffect.View = Globals.chaseCamera.viewMatrix;
            basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
            // Binds the shared quad once; all three draws below reuse it.
            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

            basicEffect.World = Matrix.CreateScale(ringScaleInner) * Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationY(-ringRotationInner) * Matrix.CreateTranslation(position);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
            }
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(ringScaleMid) * Matrix.CreateRotationZ(ringRotationMid) * Matrix.CreateTranslation(position);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
            }
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(ringScaleOuter) * Matrix.CreateRotationX(ringRotationOuter) * Matrix.CreateTranslation(position);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
            }
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        }

        /// <summary>
        /// Draws the gate into the given viewport at the player's position, using the chase camera,
        /// and restores only the previous viewport at the end. The blend and depth states set here
        /// are left in place.
        /// </summary>
        public override void DrawPortrait(Viewport viewport)
        {
            Viewport savedViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
            Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
            Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
            //needed when the previous rendering used a SpriteBatch which would have changed these settings
            Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleInner) * Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateRotationY(-ringRotationInner) * Matrix.CreateTranslation(Globals.player.position);
                }
                mesh.Draw();
            }

            // Lights 1 and 2 are not switched off in this pass or the two after it, so
            // EnableDefaultLighting leaves all three directional lights on for them.
            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleMid) * Matrix.CreateRotationZ(ringRotationMid) * Matrix.CreateTranslation(Globals.player.position);
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in ringModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(ringScaleOuter) * Matrix.CreateRotationX(ringRotationOuter) * Matrix.CreateTranslation(Globals.player.position);
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in coneModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //lights
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    //camera
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    //Model
                    effect.World = Matrix.CreateScale(coneScale) * Matrix.CreateRotationY(coneRotation) * Matrix.CreateTranslation(Globals.player.position);
                }
                mesh.Draw();
            }

            Globals.graphicsDevMgr.GraphicsDevice.Viewport = savedViewport;
        }

        /// <summary>
        /// Puts a sprite at the screen position of each light, so it must run inside the caller's
        /// SpriteBatch Begin/End. Light 0 at coneRotation 0, for example, sits at the gate position
        /// plus (6000, 0, 3200). Broken gates draw no lights.
        /// </summary>
        public void DrawLights()
        {
            if (!isBroken)
            {
                foreach (Vector3 p in pointLightPositions)
                {
                    // Offset first, then spin with the cone, then move to the gate, so the lights
                    // orbit the gate's centre instead of turning in place.
                    lightTransformMatrix = Matrix.CreateTranslation(p) * Matrix.CreateRotationY(coneRotation) * Matrix.CreateTranslation(position);

                    // Projects the local origin through the light's world matrix to get its screen
                    // point; only X and Y are used.
                    projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Vector3.Zero, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, lightTransformMatrix);
                    position2d.X = projectedPosition.X;
                    position2d.Y = projectedPosition.Y;

                    Globals.spriteBatch.Draw(texture, position2d, null, lightColor,
                        0f, origin, lightScale, SpriteEffects.None, 0f);
                    Globals.spriteBatch.Draw(texture, position2d, null, lightColor,
                        0f, origin, lightScale, SpriteEffects.None, 0f);   //do it twice to make the center bright
                }
            }
        }

        /// <summary>
        /// Gives the gate's label with its minimum rank on a second line.
        /// </summary>
        public override string ToString()
        {
            return this.name + Environment.NewLine + "Min Rank: " + minRankToActivate;
        }

        /// <summary>
        /// Static, so every gate's lights share the centre worked out from the shared texture.
        /// </summary>
        private static Vector2 origin = Vector2.Zero;

    }//end class
}//end namespace
