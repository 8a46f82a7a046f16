/*
 * A hostile station that patrols a square around its spawn point, fires bursts of projectiles at a
 * chosen target and is drawn as spinning crossed quads. The constructor builds an inactive
 * instance along with the static textures, effect and vertex buffer that all instances share.
 * Spawn then activates it with a level, type, patrol direction and optional landing phase. Update
 * spins the rotations, waits out any landing, walks the patrol points and calls Fire once the
 * weapon timer passes its cooldown. TakeDamage calls Die when health drops below 1; Die plays
 * effects, credits the kill and, in multiplayer, reports it over the network.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GALLAVO_Client_1_2
{
    public class Geonoid : GameObject
    {
        //variables
        private int id = 0;
        /// <summary>
        /// Current health; ScaleStatsToLevel refills it to maxHealth on each Spawn, and Die runs
        /// when TakeDamage takes it below 1.
        /// </summary>
        public int health = 1;
        public int maxHealth = 1;
        public int weaponDamage = 1;
        private int burstSize = 1; //number of rounds in a weapon burst

        /// <summary>
        /// Time between bursts, set per type by SetColorStats with up to 500 of random spread
        /// either way, in the same units as Globals.timeElapsed.
        /// </summary>
        private float weaponCooldown = 0;
        private float weaponTimer = 0;
        /// <summary>
        /// Angle in radians for the ring quads; Update wraps it, and the outer angle, with % TwoPi.
        /// </summary>
        private float innerRotation = 5;
        /// <summary>
        /// Patrol speed per unit of elapsed time: with an elapsed value of 16, one step moves 240
        /// units toward the next patrol point.
        /// </summary>
        private float speed = 15;
        /// <summary>
        /// Step through patrolPoints, +1 or -1, so stations walk the square in either direction.
        /// </summary>
        private int patrolDirection = 1;

        /// <summary>
        /// Shared by all instances; DrawHealthBar sets its position and size before each use.
        /// </summary>
        private static Rectangle rect = new Rectangle();

        private Color projectileColor;

        public GeonoidType type;

        private Texture2D bodyTexture;
        private Texture2D ringTexture;

        /// <summary>
        /// Static lists filled once; SetColorStats picks index 0, 1 or 2 by type, so the order here
        /// must match the order used there.
        /// </summary>
        private static List<Texture2D> bodyTextureList;
        private static List<Texture2D> ringTextureList;

        public static int baseHealth = 250;
        /// <summary>
        /// Radians per unit of elapsed time; the inner rate is negative and twice as large, so the
        /// rings spin the opposite way and faster.
        /// </summary>
        private static float outerRotationRate = .0025f;
        private static float innerRotationRate = -.005f;
        /// <summary>
        /// Half-width of each drawn quad, because the shared square spans -1 to 1; the constructor
        /// also uses it as the collision radius.
        /// </summary>
        public static float scale = 6000;
        /// <summary>
        /// Distance along X and along Z from the station to each patrol corner.
        /// </summary>
        public static float patrolPointOffset = 15000;

        //drawing stuff
        private float outerRotation = 0;
        private static VertexBuffer vBuffer = null;
        private static BasicEffect basicEffect = null;

        /// <summary>
        /// While true, Update only spins the station and Draw lowers it in from
        /// Globals.landingOffset.
        /// </summary>
        public bool landing = false;
        private float landingTimer = 0;

        //AI stuff
        private Vector3[] patrolPoints = null;
        /// <summary>
        /// Index into patrolPoints of the corner being steered toward.
        /// </summary>
        private int nextPatrolPoint = 0;
        /// <summary>
        /// Chosen again on every Fire call, so no target carries over between bursts.
        /// </summary>
        private GameObject target = null;

        
        //constructors
        public Geonoid(int id)
        {
            this.id = id;

            this.level = 1;
            this.type = GeonoidType.mononoid;

            this.active = false;

            this.position = Vector3.Zero;

            this.collisionRadius = scale;

            this.target = null;


            // Allocated here because InitPatrolPoints only writes into the existing entries.
            this.patrolPoints = new Vector3[4];
            for (int i = 0; i < this.patrolPoints.Length; i++)
                this.patrolPoints[i] = Vector3.Zero;

            // Textures must load before SetColorStats indexes the lists; the effect and buffer
            // only need to exist before Draw.
            InitTextures();
            InitPatrolPoints();

            InitBasicEffect();
            InitVertexBuffer();

            // Gives a fresh instance the mononoid name and textures so it has a name and textures
            // before Spawn is called.
            SetColorStats();
        }

        //init functions
        private void InitTextures()
        {
            if (bodyTextureList == null)
            {
                bodyTextureList = new List<Texture2D>();
                Texture2D temp = TextureMgr.GetTextureByName("geonid-circle");
                bodyTextureList.Add(temp);
                temp = TextureMgr.GetTextureByName("geonid-triangle");
                bodyTextureList.Add(temp);
                temp = TextureMgr.GetTextureByName("geonid-quad");
                bodyTextureList.Add(temp);
            }
            if (ringTextureList == null)
            {
                ringTextureList = new List<Texture2D>();
                Texture2D temp = TextureMgr.GetTextureByName("shield-blue");
                ringTextureList.Add(temp);
                temp = TextureMgr.GetTextureByName("shield-green");
                ringTextureList.Add(temp);
                temp = TextureMgr.GetTextureByName("shield-red");
                ringTextureList.Add(temp);
            }
        }
        private void InitBasicEffect()
        {
            if (Geonoid.basicEffect == null)
            {
                basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
                basicEffect.VertexColorEnabled = false;
                basicEffect.TextureEnabled = true;

                basicEffect.Alpha = 1;
            }
        }
        private void InitVertexBuffer()
        {
            if (vBuffer == null)
            {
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

        //begin
        public void Spawn(int level, Vector3 position, GeonoidType type, int patrolDirection, bool isLanding)
        {
            this.active = true;

            this.level = level;
            this.position = position;
            position.Y = 0;

            this.type = type;

            this.weaponTimer = 0;
            this.target = null;

            // Any positive value steps forward through the corners; zero and negative values step
            // backward.
            if (patrolDirection > 0)
                this.patrolDirection = 1;
            else
                this.patrolDirection = -1;


            // SetColorStats comes after level is set because the name includes the level;
            // InitPatrolPoints bounds the new position and lays the corners around it;
            // ScaleStatsToLevel refills health.
            SetColorStats();
            InitPatrolPoints();
            ScaleStatsToLevel();

            // A landing station holds still and cannot fire until landingTimer passes
            // Globals.landingTime.
            if (isLanding == true)
            {
                landing = true;
                landingTimer = 0;
            }
            else
            {
                landing = false;
                landingTimer = 0;
            }
        }
        private void SetColorStats()
        {
            // Each type sets the name, textures, projectile colour, burst size and a jittered
            // cooldown: a mononoid fires single shots every 500 to 1500 units, and a quadranoid
            // fires four-shot bursts every 2500 to 3500. The last branch catches quadranoid and
            // any other type.
            if (type == GeonoidType.mononoid)
            {
                name = "Mononoid [" + this.level +"]";

                bodyTexture = bodyTextureList[0];
                ringTexture = ringTextureList[0];

                projectileColor = Color.LightSteelBlue;
                burstSize = 1;

                weaponCooldown = 1000 + RNG.GetRandomFloat(-500, 500);
            }
            else if (type == GeonoidType.trinoid)
            {
                name = "Trinoid [" + this.level + "]";

                bodyTexture = bodyTextureList[1];
                ringTexture = ringTextureList[1];

                projectileColor = Color.LimeGreen;
                burstSize = 3;

                weaponCooldown = 2000 + RNG.GetRandomFloat(-500, 500);
            }
            else
            {
                name = "Quadranoid [" + this.level + "]";

                bodyTexture = bodyTextureList[2];
                ringTexture = ringTextureList[2];

                projectileColor = Color.PaleVioletRed;
                burstSize = 4;

                weaponCooldown = 3000 + RNG.GetRandomFloat(-500, 500);
            }
        }

        //AI Stuff
        private void InitPatrolPoints()
        {
            // Restarts at corner 0, bounds the station position, then lays the corners in the
            // order (+,+), (+,-), (-,-), (-,+), so that each step of one walks along an edge of
            // the square. For example, a station at X 0, Z 0 with offset 15000 gets (15000,15000),
            // (15000,-15000), (-15000,-15000) and (-15000,15000). Only X and Z are written.
            nextPatrolPoint = 0;

            //bound station position
            this.position = CollisionManager.BoundVector(this.position);

            //adjust patrol points
            patrolPoints[0].X = this.position.X + patrolPointOffset;
            patrolPoints[0].Z = this.position.Z + patrolPointOffset;

            patrolPoints[1].X = this.position.X + patrolPointOffset;
            patrolPoints[1].Z = this.position.Z - patrolPointOffset;

            patrolPoints[2].X = this.position.X - patrolPointOffset;
            patrolPoints[2].Z = this.position.Z - patrolPointOffset;

            patrolPoints[3].X = this.position.X - patrolPointOffset;
            patrolPoints[3].Z = this.position.Z + patrolPointOffset;

            //bound patrol points
            for (int i = 0; i < this.patrolPoints.Length; i++)
                this.patrolPoints[i] = CollisionManager.BoundVector(this.patrolPoints[i]);
        }
        private void PickTarget()
        {
            // Prefers the local player, then another player, then an NPC ship; the first non-null
            // result wins, and target can still end null.
            target = AIManager.TargetPlayerShip(this.position, sectorX, sectorZ, SpatialHashManager.playerSensorRadius);

            if (target != null)
                return;

            target = AIManager.TargetOtherPlayerShip(this.position, sectorX, sectorZ, SpatialHashManager.playerSensorRadius);

            if (target != null)
                return;

            target = AIManager.TargetNPCShip(this.position, 
                                            this.minSensorSectorX, this.maxSensorSectorX,
                                            this.minSensorSectorZ, this.maxSensorSectorZ);
        }

        //gameObject methods
        public void ScaleStatsToLevel()
        {
            // Health scales linearly with level: level 3 gives 750 max health and three times
            // Globals.geonoidWeaponBasedamage as weapon damage.
            this.maxHealth = this.level * 250;
            this.health = this.maxHealth;

            this.weaponDamage = Globals.geonoidWeaponBasedamage * this.level;
        }

        //logic stuff
        public void Update()
        {
            //timers
            innerRotation += innerRotationRate * Globals.timeElapsed;
            // In C#, % keeps the sign, so each angle stays within one turn of zero; the inner one
            // starts at 5 and falls, passing through zero into negative values.
            innerRotation %= MathHelper.TwoPi;

            outerRotation += outerRotationRate * Globals.timeElapsed;
            outerRotation %= MathHelper.TwoPi;

            // The rotations above still advance, so a landing station spins; the return skips
            // movement and the weapon timer.
            if (this.landing == true)
            {
                landingTimer += Globals.timeElapsed;
                if (landingTimer > Globals.landingTime)
                {
                    landing = false;
                    // Y is forced to 0 when the landing ends.
                    position.Y = 0;
                }
                return;
            }
            
            //move along patroling points
            if (Vector3.Distance(this.position, patrolPoints[nextPatrolPoint]) < 1000)
            {
                nextPatrolPoint += patrolDirection;
                if (nextPatrolPoint >= patrolPoints.Length)
                    nextPatrolPoint = 0;
                else if (nextPatrolPoint < 0)
                    nextPatrolPoint = patrolPoints.Length - 1;
            }
                

            this.velocity = patrolPoints[nextPatrolPoint] - this.position;
            // Normalizing only above 0.1 avoids normalizing a near-zero vector; closer than that,
            // the raw offset is used as the velocity.
            if (this.velocity.Length() > .1f)
            {
                this.velocity.Normalize();
                this.velocity *= speed;
            }
            this.position += velocity * Globals.timeElapsed;

            //attack timer
            weaponTimer += Globals.timeElapsed;
            if (weaponTimer > weaponCooldown)
                Fire();
        }
        private void Fire()
        {
            // Keeps the overshoot instead of zeroing it: a cooldown of 1000 with a timer of 1030
            // leaves 30. The timer resets even when no target is found.
            weaponTimer %= weaponCooldown;

            PickTarget();

            if (target != null && target.active)
            {
                Vector3 position = Vector3.Zero;
                for (int i= 0; i < burstSize; i++)
                {
                    // Each round starts at a random point up to twice collisionRadius from the
                    // centre on X and on Z, which is 12000 units at the default scale; Y stays 0.
                    position.X = this.position.X + (1.0f * RNG.GetRandomFloat(-this.collisionRadius, this.collisionRadius)) * 2.0f;
                    position.Z = this.position.Z + (1.0f * RNG.GetRandomFloat(-this.collisionRadius, this.collisionRadius)) * 2.0f;

                    SpawnManager.SpawnGeonoidProjectile(position, target, projectileColor, this.weaponDamage, this);
                }

                // One impact effect and one sound per burst, not one per round.
                SpawnManager.SpawnProjectileImpact(this.position, projectileColor, this.sectorX, this.sectorZ);
                SoundManager.GeonoidFireWeapon(this.sectorX, this.sectorZ);
            }
        }

        //3d stuff
        public void Draw()
        {
            // View, projection and texture are set on every draw because the effect is shared by
            // all geonoids.
            basicEffect.View = Globals.chaseCamera.viewMatrix;
            basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

            basicEffect.Texture = bodyTexture;

            // The buffer is bound once for all six draws: three body quads turned about X, Y and Z
            // (the Z one at 1.5 times the angle) with outerRotation, then three ring quads with
            // innerRotation.
            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

            Vector3 landingOffset = Vector3.Zero;

            // The offset shrinks linearly from Globals.landingOffset to zero over the landing, so
            // halfway through, half of it is added. It affects drawing only.
            if (this.landing == true)
            {
                float temp = 1.0f - (this.landingTimer / Globals.landingTime);
                landingOffset = Globals.landingOffset * temp;
           }
            
            //draw
            basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationX(outerRotation) * Matrix.CreateTranslation(this.position + landingOffset); 

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);


            basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(outerRotation) * Matrix.CreateTranslation(this.position + landingOffset); 

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);


            basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationZ(outerRotation + outerRotation * .5f) * Matrix.CreateTranslation(this.position + landingOffset); 

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            
            //shield
            basicEffect.Texture = ringTexture;

            // The ring quads use their own sizes: 0.75, 2 and 0.75 times scale.
            basicEffect.World = Matrix.CreateScale(scale * .75f) * Matrix.CreateRotationX(innerRotation) *
                                Matrix.CreateTranslation(this.position + landingOffset); 
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            
            
            basicEffect.World = Matrix.CreateScale(scale * 2) * Matrix.CreateRotationY(innerRotation) *
                                Matrix.CreateTranslation(this.position + landingOffset); 
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            
            
            
            basicEffect.World = Matrix.CreateScale(scale * .75f) * Matrix.CreateRotationZ(innerRotation + innerRotation * .5f) *
                    Matrix.CreateTranslation(this.position + landingOffset); 

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        }

        //combat methods
        public void TakeDamage(int damage, GameObject from)
        {
            health -= damage;

            // Only hits from the local player are logged to FPSCounter.
            if (from == Globals.player)
                FPSCounter.LogDamage(damage);

            if (health < 1)
            {
                Die(from);
            }
        }
        public void Die(GameObject killer)
        {
            //set the geonoid to inactive 
            active = false;

            //release the FX
            SoundManager.StationDestroyed(sectorX, sectorZ);
            SpawnManager.SpawnBigExplosion(this.position, this.sectorX, this.sectorZ);

            //set the score metadata
            if (killer.GetType() == typeof(OtherPlayer))
            {
                OtherPlayer temp = killer as OtherPlayer;
                if (SquadronManager.IsMember(temp.name))
                    Globals.player.ScoreGeonoidKill(this);
            }
            else if (killer == Globals.player)
                Globals.player.ScoreGeonoidKill(this);

            //send the message
            if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
                NetworkManager.SendDestroyedGeonoidMessage(ZoneManager.currentZone.zoneID, this.id);
        }

        //draw methods
        public override void DrawHealthBar(int topLeftX, int topLeftY)
        {
            // The bar sits 16 pixels below the given corner and is 6 high, with its width scaled
            // from 96 by the health fraction: 125 of 250 health gives 48 pixels.
            rect.X = topLeftX;
            rect.Y = topLeftY + 16;

            rect.Width = 96;
            rect.Height = 6;

            float percent = (float)this.health / (float)this.maxHealth;
            rect.Width = (int)(96 * percent);

            Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
        }
        public override void DrawPortrait(Viewport viewport)
        {
            // Saves the viewport, depth-stencil and rasterizer states into Globals and restores
            // those three at the end.
            Globals.oldViewPort = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
            Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;

            Globals.oldDepthStencilState = Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState;
            Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;

            Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
            Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = RenderManager.cullModeNone;

            // Uses the static camera and no translation, so the station is drawn at the origin of
            // the portrait view, at larger sizes than in the world.
            basicEffect.View = Globals.staticCamera.viewMatrix;
            basicEffect.Projection = Globals.staticCamera.projectionMatrix;


            //draw the geonoid body
            basicEffect.Texture = bodyTexture;

            Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;

            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

            basicEffect.World = Matrix.CreateScale(scale * 2.5f) * Matrix.CreateRotationX(outerRotation);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(scale * 2.5f) * Matrix.CreateRotationY(outerRotation);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(scale * 2.5f) * Matrix.CreateRotationZ(outerRotation + outerRotation * .5f);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.Texture = ringTexture;

            basicEffect.World = Matrix.CreateScale(scale * 1.75f) * Matrix.CreateRotationX(innerRotation);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(scale * 5) * Matrix.CreateRotationY(innerRotation);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            basicEffect.World = Matrix.CreateScale(scale * 1.75f) * Matrix.CreateRotationZ(innerRotation + innerRotation * .5f);

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
                pass.Apply();
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

            Globals.graphicsDevMgr.GraphicsDevice.Viewport = Globals.oldViewPort;
            Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = Globals.oldDepthStencilState;
            Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = Globals.oldRasterizerState;
        }

        public override string ToString()
        {
            // Builds a multi-line description from the name, level, and current over maximum
            // health.
            return this.name + Environment.NewLine + "Faction: Geonoid" + Environment.NewLine + "Level: " + this.level + Environment.NewLine +
                "Health: " + this.health.ToString() + " / " + this.maxHealth.ToString() + Environment.NewLine +
                "Smart Warheads";
        }

        //static methods
        public static GeonoidType GetRandomGeonoidType()
        {
            // 1 maps to mononoid, 2 to trinoid, and every other value to quadranoid.
            int num = RNG.GetRandomInt(1, 3);

            if (num == 1)
                return GeonoidType.mononoid; 
            else if (num == 2)
                return GeonoidType.trinoid; 

            return GeonoidType.quadranoid; 
        }
    }
}
