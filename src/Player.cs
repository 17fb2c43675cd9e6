/*
 * Runner character entity driven by a state machine. In Normal it reads jump and slide input,
 * applies its own gravity and landing, and treats dropping below the original floor as a fall.
 * Every other state plays a timed recovery that stops and restarts the world through
 * Game.Instance.stopMove and startMove. Obstacle hits arrive through CollideFrom and falls through
 * Tick; both cost a life, reset input and grant invincibility. Animations are shared action
 * objects that are looked up by name and restarted by SetAnimation.
 */
using System ;
using System .Collections .Generic ;
using Sce .PlayStation .HighLevel .GameEngine2D ;
using Sce .PlayStation .HighLevel .GameEngine2D .Base ;
using Sce .PlayStation .Core .Audio ;
using Sce.PlayStation.Core ;
using Sce.PlayStation.Core.Input ;

namespace IRunner
{
	public class Player : GameEntity
	{
        //Collider
        EntityCollider.CollisionEntry bodyCollider;
        EntityCollider.CollisionEntry slideCollider;

        // Sprite
		public SpriteTile BodySprite { get; set; }
		public SpriteTile SlideSprite { get; set; }
		public SpriteTile NormalDieSprite { get; set; }
		/// <summary>
		/// After an obstacle hit the states run Knock, Die, MoveIn, MoveOut, Normal; after a fall
		/// they run flee, MoveOut, Normal.
		/// </summary>
		public enum PLAYER_STATE
		{
			Normal,
			Knock,
			Die,
			flee,
			MoveIn,
			MoveOut
		}
		
		public PLAYER_STATE state = PLAYER_STATE.Normal;
		public string CurrentAnimation {get;set;}
		public Dictionary<string, Support.AnimationAction> AnimationTable {get;set;}
		public float JumpPower = GameConfig.PLAYER_JUMP_POWER;
		public Vector2 AirFriction = Vector2.One;
		public Vector2 GroundFriction = Vector2.One;
		public float AirborneTime = 0;
		public float SlideTime = 0;
		
		/// <summary>
		/// Counts the jumps left before landing; it is reset to 2 on the ground, which allows one
		/// ground jump plus one mid-air jump.
		/// </summary>
		public int jumpNumber = 2;
		public float DieTime = 0;
		public bool dieSleep = false;
		
        // Constructor
		public Player()
		{
			// Sprite
			BodySprite = Support.TiledSpriteFromFile( "/Application/assets/player/player.png", 4, 3);
			SlideSprite = Support.TiledSpriteFromFile( "/Application/assets/player/slide.png", 2, 1);
			NormalDieSprite = Support.SpriteFromFile( "/Application/assets/player/die.png");
			AddChild(BodySprite);
			
			// Collision
			bodyCollider = new EntityCollider.CollisionEntry {
                type = EntityCollider.CollisionEntityType.Player, 
                owner = this, 
                collider = BodySprite, 
                center = () => GetCollisionCenter(BodySprite), 
                radius = () => 40
            };
			
			// The slide entry uses a smaller radius than the body entry (30 against 40), and the
			// center lambdas are evaluated at check time, so they follow the sprite.
			slideCollider = new EntityCollider.CollisionEntry {
                type = EntityCollider.CollisionEntityType.Player, 
                owner = this, 
                collider = SlideSprite, 
                center = () => GetCollisionCenter(SlideSprite), 
                radius = () => 30
            };
			
			CollisionDatas.Add(bodyCollider);
			CollisionDatas.Add(slideCollider);


            // Set Initial Position
			Position = new Vector2(Game.PLAYER_POSITION_X , Game.FloorHeight);
			
			// Player animation
			AnimationTable = new Dictionary<string, Support.AnimationAction> {
				{ "running", new Support.AnimationAction(BodySprite, 0, 4, 0.25f, true) },
				{ "jump", new Support.AnimationAction(BodySprite, 4, 6, 1.0f/6, false)},
				{"knock", new Support.AnimationAction(BodySprite, 6, 8, 1.0f/6, false)},
				{"flee", new Support.AnimationAction(BodySprite, 8, 10, 1.0f/6, true)},
				{"slide", new Support.AnimationAction(SlideSprite, 0, 2, 1.0f/6, false)}
			};
			
			// Default animation
			SetAnimation(BodySprite, "running");
		}
		
        // Update
		public override void Tick(float dt)
		{
			base .Tick (dt );
			
			if(state != PLAYER_STATE.Normal){
				// DieTime measures time since the hit or fall and gates each step; it is set to 0
				// when Knock or flee begins.
				DieTime = DieTime + dt;
				// Knock plays its animation for 0.3 s, then the body sprite is replaced by the die
				// sprite.
				if(state == PLAYER_STATE.Knock && DieTime > 0.3f)
				{
					state = PLAYER_STATE.Die;
					BodySprite.StopAllActions();
					RemoveChild(BodySprite, true);
					AddChild(NormalDieSprite);
				}
				else if(state == PLAYER_STATE.Die && DieTime >= 0.8f ){
					state = PLAYER_STATE.MoveIn;
					Game.Instance.startMove();
				}
				else if(state == PLAYER_STATE.MoveIn){
					// Movement is MOVE_SPEED per tick and is not scaled by dt; past X = -70 the
					// position is clamped there and the running body returns.
					Position = Position + new Vector2(-Game.MOVE_SPEED,0);
					if(Position.X < -70){
						RemoveChild(NormalDieSprite, true);
						Position = new Vector2(-70, Position.Y);
						AddChild(BodySprite);
						SetAnimation(BodySprite,"running");
						state = PLAYER_STATE.MoveOut;
					}
				}
				else if(DieTime > 2.0f && state == PLAYER_STATE.MoveOut){
					Position = Position + new Vector2(Game.MOVE_SPEED, 0);
					if(Position.X >= Game.PLAYER_POSITION_X){
						Position = new Vector2(Game.PLAYER_POSITION_X, Position.Y);
						state = PLAYER_STATE.Normal;
						InvincibleTime = 1.0f;
					}
				}
				else if(state == PLAYER_STATE.flee ){
					// Flee moves down 10 units per tick; at Y of -140 or lower the player
					// re-enters at X = -70 on the original floor and goes straight to MoveOut.
					Position = Position + new Vector2(0,-10);
					if(Position.Y <= -140){
						Position = new Vector2(-70, Game.OriFloorHeight);
						SetAnimation(BodySprite,"running");
						state = PLAYER_STATE.MoveOut;
						Game.Instance.startMove();
					}
				}
			}else{
	            // Jump according to key press
				if (AirborneTime == 0) {
					jumpNumber = 2;
													
					// 下落动作
					downControl();
					
					// When the floor is below its original height the player sinks 10 units per
					// tick until the check against OriFloorHeight below catches the fall.
					if(Game.FloorHeight < Game.OriFloorHeight){
						Position = new Vector2(Position.X, Position.Y-10);
					}
					
					if (PlayerInput .JumpButton () && SlideTime == 0) {
						Support .SoundSystem .Instance .Play ("jump1.wav");
						AirborneTime = 0.1f;				
						jumpNumber -- ;	
						SetAnimation(BodySprite, "jump");
						// Add vertical velocity
						Velocity += Vector2 .UnitY  * JumpPower ;
					} else if(PlayerInput .SlideButtonDown () && SlideTime == 0){
						Support .SoundSystem .Instance .Play ("slide.wav");
						// SlideTime becomes dt, which is nonzero and marks the slide as active;
						// while it is active, jumping is blocked.
						SlideTime = SlideTime + dt;				
						BodySprite .StopAllActions ();
						RemoveChild (BodySprite , true);
						AddChild (SlideSprite );
						SetAnimation (SlideSprite , "slide");						
					} else if(PlayerInput .SlideButtonUp () && SlideTime > 0){
						SlideTime = 0; 
						SlideSprite .StopAllActions ();				
						RemoveChild (SlideSprite , true);						
						AddChild (BodySprite );						
						SetAnimation (BodySprite , "running");
					}
				} else {
			        if (PlayerInput .JumpButton ()&& jumpNumber > 0) {
						Support .SoundSystem .Instance .Play ("jump2.wav");
						jumpNumber -- ;	
				        // The mid-air jump replaces vertical velocity instead of adding to it, so
				        // it gives the same lift whether the player is rising or falling.
				        Velocity = new Vector2(Velocity.X, JumpPower);		
					}
					
					jumpControl(dt);		
				}
				
				// Check collision with ground			
				if (Position.Y < Game.OriFloorHeight) {	
					Game.Instance.ui.minusLife();
					// The slide is undone first so that the flee animation runs on the body
					// sprite.
					if(SlideTime > 0){
						SlideTime = 0; 
						SlideSprite .StopAllActions ();				
						RemoveChild (SlideSprite , true);						
						AddChild (BodySprite );	
					}
					PlayerInput.resetPlayer();
					SetAnimation (BodySprite , "flee");
					Game.Instance.stopMove();
					state = PLAYER_STATE.flee;
					InvincibleTime = 2.0f;
					DieTime = 0f;
				}
			}
		}
		
		// 碰撞处理
        public override void CollideFrom(GameEntity owner , Node collider)
		{		
			// Contact during any recovery state or while invincible does nothing.
			if(state != PLAYER_STATE.Normal || InvincibleTime > 0){
				return ;
			}

            // Call parent
            base.CollideTo(owner, collider);
			
			Type ownerType = owner.GetType ();
			// These are exact type comparisons, so a subclass of Power, EnemyWall, Block or
			// SkyRoad matches neither check.
			if (ownerType == typeof(Power))  {
				(owner as Power).Die();				
				Game.Instance.ui.addPowerCount();	
			} 
						
			if (ownerType == typeof(EnemyWall) || ownerType == typeof(Block) || ownerType == typeof(SkyRoad)) {
				Game.Instance.ui.minusLife();
				if(SlideTime > 0){
					SlideTime = 0; 
					SlideSprite .StopAllActions ();				
					RemoveChild (SlideSprite , true);						
					AddChild (BodySprite );				
				}
				PlayerInput.resetPlayer();
				SetAnimation(BodySprite,"knock");
				Game.Instance.stopMove();
				state = PLAYER_STATE.Knock;
				DieTime = 0f; 
				InvincibleTime = 2.0f;
			}
		}
		
		// 进入bonus关卡时的下降动作
		private void downControl()
		{
			// While the player is above FloorHeight it descends MOVE_SPEED per tick, then snaps to
			// the floor and to the fixed X once it reaches or passes it.
			if(Position.Y > Game.FloorHeight){
				Position = Position - new Vector2(0, Game.MOVE_SPEED);
				if(Position.Y <= Game.FloorHeight){
					Position = new Vector2(Game .PLAYER_POSITION_X , Game.FloorHeight);
				}
			}	
		}
		
		// 落地处理
		private void jumpControl(float dt)
		{
            // Gravity is a fixed 1.5 per tick and velocity is added to position once per tick;
            // neither is scaled by dt.
            Velocity += Vector2 .UnitY  * -1.5f;
            Position += Velocity;
			
			// Air friction
			if(AirborneTime <= 0)
				Velocity *= GroundFriction;
			else
				Velocity *= AirFriction;
							
			// Clamping to FloorHeight here is what lets the landing check below fire.
			Position = new Vector2(Position .X , FMath.Max( Position.Y , Game.FloorHeight));			
				
			if( System.Math.Abs( Velocity .X ) < 0.0001f ) Velocity = new Vector2( 0, Velocity.Y );
    		if( System.Math.Abs( Velocity .Y ) < 0.0001f ) Velocity = new Vector2( Velocity.X, 0 );
			
			if( Position.Y <= Game.FloorHeight ){
				AirborneTime = 0;
				// On landing any upward velocity is kept, but downward velocity is dropped.
				Velocity = new Vector2(Velocity .X , FMath .Max( Velocity.Y , 0 ));
				SetAnimation(BodySprite, "running");
			}else{
				AirborneTime += dt;
			}				
		}
		
		public void SetAnimation(SpriteTile sprite, string animation)
		{	
			// Stop existing animation
			sprite .StopAllActions();
			
			// Run action
			sprite .RunAction(AnimationTable[animation]);	
			// The table holds one action object per name, reused on every call, so it is reset
			// each time it is run again.
			AnimationTable[animation].Reset();
		}
    }
}
