/*
 * A flat circular blast that grows and fades over its lifetime and hurts the local player ship
 * while the ship is inside its current radius. Spawn resets the per-blast state and sets active.
 * Update then advances a timer each frame, derives alpha and radius from the elapsed fraction, and
 * runs the collision check until the timer passes ttl, when it clears active. Draw renders one
 * textured square scaled to the radius. The effect and vertex buffer are static, so the first
 * instance creates them and every blast shares them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GALLAVO_Client_1_2
{
    public class EmpBlast
    {
        //owners
        private GameObject owner = null;
        public bool active = false;

        //variables
        private Vector3 position = Vector3.Zero;
      

        private float minRadius = 0;
        private float currentRadius = 0;
        private float maxRadius = 0;

        private float rotation = 0;

        private float timer = 0;

        private int damage = 10;

        private float alpha = 1.0f;
        private float ttl = 1000;
       
        //drawing
        private static VertexBuffer vBuffer = null;
        /// <summary>
        /// Shared by all blasts and created by the first constructor call, so
        /// Globals.graphicsDevMgr must already hold a graphics device before any EmpBlast is built.
        /// </summary>
        private static BasicEffect basicEffect = null;

        public EmpBlast(GameObject owner)
        {
            this.owner = owner;

            InitBasicEffect();
            InitVertexBuffer();
        }

        private void InitBasicEffect()
        {
            if (EmpBlast.basicEffect == null)
            {
                basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
                basicEffect.VertexColorEnabled = false;
                basicEffect.TextureEnabled = true;
                // The texture is set once here; only Alpha, View, Projection and World change per
                // draw.
                basicEffect.Texture = TextureMgr.GetTextureByName("shield-red");
            }
        }
        private void InitVertexBuffer()
        {
            if (vBuffer == null)
            {
                // Two triangles cover the square from -1 to 1 in X and Z at Y = 0, so scaling by
                // currentRadius gives a quad whose half-width equals the radius the collision
                // check uses.
                VertexPositionTexture[] verts = new VertexPositionTexture[6];
                verts[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
                verts[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
                verts[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));

                verts[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
                verts[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
                verts[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
                vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), verts.Length, BufferUsage.None);
                vBuffer.SetData<VertexPositionTexture>(verts);
            }
        }
       
        //logic stuff
        public void Spawn(Vector3 position, float minRadius, float maxRadius, float ttl, int damage) 
        {
            this.rotation = MathHelper.ToRadians(RNG.GetRandomFloat(0, 360));

            this.position = position;

            // The radii get random spread so blasts spawned with the same arguments differ: the
            // minimum moves up to 1000 either way, and the maximum only grows, by up to 5000.
            this.minRadius = minRadius + RNG.GetRandomFloat(-1000, 1000);
            this.currentRadius = minRadius;

            this.maxRadius = maxRadius + RNG.GetRandomFloat(0, 5000);

            this.ttl = ttl;

            this.damage = damage;

            alpha = 1;

            this.timer = 0;

            active = true;
        
        }
        public void Update() 
        {
            timer += Globals.timeElapsed;
            if (timer > ttl)
            {
                active = false;
                return;
            }

            // The elapsed fraction of the lifetime drives both fades: with ttl 1000 and timer 250,
            // value is 0.25, so alpha is 0.75 and the radius is a quarter of the way from
            // minRadius to maxRadius.
            float value = MathHelper.Clamp(timer / ttl, 0, 1);

            this.alpha = MathHelper.Lerp(1, 0, value);
            this.currentRadius = MathHelper.Lerp(minRadius, maxRadius, value);

            DoCollision();
        }
        private void DoCollision()
        {
            if (Globals.player.active == true)
            {
                Vector3 separation = Globals.player.position - this.position;
                float dist = separation.Length();
                separation.Normalize();

                // Damage, a push away from the blast centre, floating text, sound and an impact
                // effect all fire on every Update in which the player is inside the radius, so one
                // blast can hit the same ship on many frames.
                if (dist < this.currentRadius)
                {
                    Globals.player.TakeDamage(this.damage, this.owner);
                    Globals.player.ApplyThrust(separation.X * 5, separation.Z * 5);
                    UIManager.SpawnFloatingTextDamageToPlayer(this.damage, Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
                    SoundManager.ShipDamaged(Globals.player.sectorX, Globals.player.sectorZ);
                    SpawnManager.SpawnProjectileImpact(Globals.player.position, Color.Crimson, Globals.player.sectorX, Globals.player.sectorZ);
                }
            }
        }
        
        //3d stuff
        public void Draw()
        {
            basicEffect.View = Globals.chaseCamera.viewMatrix;
            // Alpha is set on each draw because the effect is shared by all blasts.
            basicEffect.Alpha = this.alpha;
            basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

            // Scale first, then spin about Y by the random spawn angle, then move to the blast
            // centre.
            basicEffect.World = Matrix.CreateScale(this.currentRadius) * Matrix.CreateRotationY(this.rotation) * Matrix.CreateTranslation(this.position);
             
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        }
    }
}
