/*
 * Runs the play screen of an audio-led game, in which the player turns and walks across a 1000 by
 * 720 town while positional cues, looping sound instances and a music bed tell where things are.
 * LoadContent must build things in order: the sound banks, then the roads, buildings, house and
 * player, then every positional sound, since each takes the player's position. Each update of play
 * counts seconds on several timers, drives the car, runs UpdateInput for steering and footsteps,
 * moves each sound's listener in Update3D, then runs the interactions, which measure the player's
 * distance to a point and act on Space. Shared flags such as keysCatched, dogFree, playerHasBaby,
 * paused, respawnPending and coma carry the story between these methods, and Pause, Resume and
 * Shutdown act on the same set of sounds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace GameStateManagement
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    internal class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Loads only the game font; the other assets come through blindfoldContent. Both managers
        /// use the Content root, and UnloadContent unloads both.
        /// </summary>
        ContentManager content;
        ContentManager blindfoldContent;
        SpriteFont gameFont;

        Vector2 playerPosition = new Vector2(100, 100);
        Vector2 enemyPosition = new Vector2(100, 100);

        Random Random = new Random();
        double random;

        float pauseAlpha;
        /// <summary>
        /// One degree in radians, about 0.01745; each update with Left or Right held turns angle by
        /// this much.
        /// </summary>
        float rotationSpeed = MathHelper.ToRadians(1);
        GraphicsDeviceManager graphics;
         
        /// <summary>
        /// Set in LoadContent from the game's graphics device manager. The 1 by 1 blank texture and
        /// every CreateCircle call need it, so it must be set before any of them run.
        /// </summary>
        private GraphicsDevice device;
        /// <summary>
        /// Keys seen on the previous UpdateInput, used there to tell a key that just went down or
        /// up from one held down, as with M and the release of Up, Down and LeftShift.
        /// </summary>
        KeyboardState oldState;
        /// <summary>
        /// The keys of the previous update of play, for the interactions that act when Space goes
        /// down or up. oldState can't tell them: UpdateInput has already set it to this update's
        /// keys when they run.
        /// </summary>
        KeyboardState oldInteractionState;
        /// <summary>
        /// Heading of the player in radians, kept within -π to π by UpdateInput. 0 faces +X, to the
        /// right, and π/2 faces +Y, which is down on screen. Movement, the sprite's drawn rotation
        /// and getPlayerDirection all read it.
        /// </summary>
        float angle;
        /// <summary>
        /// The car hits the player when getCarDistance comes out below this many pixels.
        /// </summary>
        int carRadius = 30;
        /// <summary>
        /// Play area in pixels. UpdateInput refuses a step whose X is not in (0, 1000] or whose Y
        /// is not in (0, 720], and loadHouse, loadReferenceSounds and respawnPlayer place things
        /// relative to these sizes.
        /// </summary>
        int screenWidth = 1000;
        int screenHeight = 720;
        Rectangle playerRectangle;
        Texture2D playerCircleTexture;
        Texture2D playerTexture;
        Sprite playerCircle;
        /// <summary>
        /// Its Position is the player's point for every distance, collision test and listener
        /// position in this screen.
        /// </summary>
        Sprite player;        
        Texture2D carCircleTexture;
        Sprite carCircle;
        /// <summary>
        /// Drawn and moved only while showCar is set; its sound's emitter follows it in Update.
        /// </summary>
        Sprite car;
        Vector2 backgroundPosition = Vector2.Zero;
        Texture2D background;
        Sprite mainRoad;
        Sprite perpRoad1;
        Sprite perpRoad2;
        Sprite building1;
        Sprite building2;
        Sprite building3;
        Sprite building4;
        Sprite building5;
        Sprite building6;
        Sprite building7;
        Sprite building8;
        /// <summary>
        /// Each pass of the loop in loadHouse reuses this field, so after loading it holds the last
        /// top-wall brick made, for i = 6; playerIsInsideHouse reads its height.
        /// </summary>
        Sprite horizBrick;
        Sprite vertBrick;
        /// <summary>
        /// Y of the house's top wall, (720 - 200) - 8 = 512, set in loadHouse.
        /// </summary>
        int horizWallLine;
        /// <summary>
        /// X of the house's left wall, (1000 - 200) + 8 = 808, set in loadHouse.
        /// </summary>
        int vertWallLine;
        /// <summary>
        /// Center of the glass; playerInsideHouseInteraction tests the player against a circle of
        /// radius glassInteractionDistance around it.
        /// </summary>
        Vector2 glassPosition;
        Sonido glassBreak;
        Sprite motherSoundTexture;
        Sprite motherCircle;
        Texture2D motherCircleTexture;
        Sprite babySoundTexture;
        Texture2D babyCircleTexture;
        Sprite babyCircle;
        Texture2D dogCircleTexture;
        Sprite dogCircle;
        /// <summary>
        /// Car timer. elapsedCar gathers seconds and is zeroed once it reaches 1, and on that same
        /// update elapsedCounterCar gains (int)elapsedCar, so the counter holds whole seconds since
        /// the car cycle began. The rain, plane, final, coma, pause and fight pairs work the same
        /// way.
        /// </summary>
        float elapsedCar = 0.0f;
        int elapsedCounterCar = 0;
        float elapsedCarPassingBy = 0.0f;
        int elapsedCounterCarPassingBy = 0;
        /// <summary>
        /// True while the car is on its run; DrawScenery draws the car and its circle only then.
        /// </summary>
        bool showCar = false;
        /// <summary>
        /// Filled by loadBuildings; UpdateCollision blocks the player from each box and DrawScenery
        /// draws them.
        /// </summary>
        List<Sprite> buildings = new List<Sprite>();
        List<Sprite> roads = new List<Sprite>();
        /// <summary>
        /// The bricks of the two house walls, filled by loadHouse; UpdateCollision blocks movement
        /// into any of them.
        /// </summary>
        List<Sprite> house = new List<Sprite>();
        /// <summary>
        /// Set each update of play by playerInsideHouseInteraction. UpdateInput reads it to pick
        /// the indoor footsteps and to give no running step indoors, and the rain and plane volumes
        /// follow it.
        /// </summary>
        bool isInside = false;
        /// <summary>
        /// Makes the glass break play once for the whole screen; nothing sets it back to false.
        /// </summary>
        bool glassBroken = false;
        /// <summary>
        /// Lets the TV's interaction ding play once per approach; tvInteraction sets it back to
        /// true when the player is out of range.
        /// </summary>
        bool playHint = true;
        Sonido motherSadTalk;
        /// <summary>
        /// Set when the player picks up the baby. It stops the baby being drawn, ends
        /// babyInteraction and makes Space near the mother succeed.
        /// </summary>
        bool playerHasBaby = false;
        bool nearBaby = false;
        /// <summary>
        /// Set when the baby is handed over; it ends motherInteraction and stops the mother being
        /// drawn.
        /// </summary>
        bool motherHasbaby = false;
        /// <summary>
        /// Loaded in loadBabyAndMotherSounds whatever motherHasbaby is, since it is made outside
        /// that method's flag checks.
        /// </summary>
        SoundEffect motherHappySound;
        SoundEffectInstance motherHappySoundInstance;
        SoundEffect dogRosnarSound;
        SoundEffectInstance dogRosnarSoundInstance;
        /// <summary>
        /// Songs for MediaPlayer, not sound effects: the intro plays once through PlayIntro and the
        /// ambiance is the looping music bed that the house and coma mute.
        /// </summary>
        Song intro;
        Song ambiance1;
        SoundEffect grunts;
        SoundEffectInstance gruntsInstance;
        SoundEffect breathOfDeath;
        SoundEffectInstance breathOfDeathInstance;
        SoundEffect arghSound;
        SoundEffectInstance arghSoundInstance;
        SoundEffect fightSound;
        SoundEffectInstance fightSoundInstance;
        SoundEffect dogAngrySound;
        SoundEffectInstance dogAngrySoundInstance; 
        SoundEffect punchSound1;
        SoundEffectInstance punchSound1Instance;
        SoundEffect punchSound2;
        SoundEffectInstance punchSound2Instance;
        SoundEffect punchSound3;
        SoundEffectInstance punchSound3Instance;
        SoundEffect punchSound4;
        SoundEffectInstance punchSound4Instance;
        /// <summary>
        /// The four punch instances in one array, so fightInteraction can pick one by a random
        /// index from 0 to 3.
        /// </summary>
        SoundEffectInstance[] punches;
        SoundEffect rainSound;
        /// <summary>
        /// Not set to loop, so each rain run plays once through and Update starts it again only
        /// after it has stopped.
        /// </summary>
        SoundEffectInstance rainSoundInstance;
        SoundEffect planeSound;
        SoundEffectInstance planeSoundInstance;
        SoundEffect stepsSound;
        SoundEffectInstance stepsSoundInstance;
        SoundEffect stepsIndoorSound;
        SoundEffectInstance stepsIndoorSoundInstance;
        SoundEffect stepsRoadSound;
        SoundEffectInstance stepsRoadSoundInstance;
        SoundEffect runningSound;
        SoundEffectInstance runningSoundInstance;
        SoundEffect ouchSound;
        SoundEffectInstance ouchSoundInstance;
        SoundEffect bumpSound;
        SoundEffectInstance bumpSoundInstance;
        SoundEffect interactionSuccessSound;
        SoundEffectInstance interactionSuccessSoundInstance;
        SoundEffect interactionFailureSound;
        SoundEffectInstance interactionFailureSoundInstance;
        SoundEffect keysSound;
        SoundEffectInstance keysSoundInstance;
        SoundEffect chainSound;
        SoundEffectInstance chainSoundInstance;
        /// <summary>
        /// Shared by every success; most callers set its volume to 0.6 just before playing it.
        /// </summary>
        SoundEffect achievementSound;
        SoundEffectInstance achievementSoundInstance;
        SoundEffect dogHappySound;
        SoundEffectInstance dogHappySoundInstance;        
        SoundEffect dogWalkingSound;
        SoundEffectInstance dogWalkingSoundInstance;
        /// <summary>
        /// Positional sounds. Each is made with an emitter position, a listener position, the sound
        /// bank and a cue name, and the code reads its cue through getCue and its emitter through
        /// getEmitterPos.
        /// </summary>
        Sonido radioLonely;
        Sonido dogGanir;
        Sonido carSound;
        Sonido staticSound;
        SoundEffect keysGround;
        SoundEffectInstance keysGroundInstance;
        SoundEffect keysCatch;
        SoundEffectInstance keysCatchInstance;
        Sprite dogSoundTexture;

        Sonido laugh;
        Sprite crazyLaughTexture;
        Sprite crazyLaughCircle;

        Texture2D crazyLaughCircleTexture;

        Sonido babyMusicBox;
        /// <summary>
        /// Makes the mother's long story play at most once; motherInteraction sets it on the first
        /// approach without the baby.
        /// </summary>
        bool motherSadTalkingPlayed = false;

        /// <summary>
        /// Each of these flags lets the interaction ding play once when the player comes within
        /// range, and the matching interaction method sets it back to true when the player is out
        /// of range.
        /// </summary>
        bool motherInteractionPlay = true;
        bool babyInteractionPlay = true;
        bool dogInteractionPlay = true;
        /// <summary>
        /// Set once the player frees the dog with the keys. From then on the dog's panting joins
        /// the footsteps, the dog sounds react near the man, and the dog is no longer drawn.
        /// </summary>
        bool dogFree = false;
        bool radioInteractionPlay = true;
        bool staticPlayed = false;
        /// <summary>
        /// True until the player enters the fight range; the first update inside raises the laugh
        /// cue's Volume variable and plays the ding.
        /// </summary>
        bool fightInteractionPlay = true;
        bool fightInteractionPlay2 = true;
        /// <summary>
        /// Makes the defeat steps (argh, pause, respawn request) happen once per visit to the fight
        /// range.
        /// </summary>
        bool fightInteractionDefeat = true;
        /// <summary>
        /// Makes the fight sound start once per visit to the fight range.
        /// </summary>
        bool beatingPlay = true;

        int babyX = 200;
        int babyY = 400;
        /// <summary>
        /// Interaction radii in pixels, measured from the player's position to the thing's point;
        /// the circles drawn around each thing are made with the same values.
        /// </summary>
        int motherInteractionDistance = 100;
        int babyInteractionDistance = 100;
        int dogInteractionDistance = 100;

        bool fightBack = false;
        /// <summary>
        /// Set after 100 counted hits; the man is no longer drawn and fightInteraction does nothing
        /// more.
        /// </summary>
        bool crazyDefeated = false;
        /// <summary>
        /// Lets the death-breath sound play once per approach; fightInteraction rearms it at 150 px
        /// or more.
        /// </summary>
        bool breathOD = true;

        AudioEmitter emitter = new AudioEmitter();
        AudioListener listener = new AudioListener();
        SoundEffect breaksSound;
        SoundEffectInstance breaksSoundInstance;
        SoundEffect hitSound;
        SoundEffectInstance hitSoundInstance;
        SoundEffect playerHitSound;
        SoundEffectInstance playerHitSoundInstance;

        Sonido babyCry;
        Sonido babyHappy;
        Sonido babyWithPlayer;
        Sonido motherSad;
        Sonido tvSoundChannel0;
        Sonido tvSoundChannel1;
        Sonido doorSqueak;

        SoundEffect radio01Sound;
        SoundEffectInstance radio01SoundInstance;
        SoundEffect radio02Sound;
        SoundEffectInstance radio02SoundInstance;
        SoundEffect radio03Sound;
        SoundEffectInstance radio03SoundInstance;
        SoundEffect radio04Sound;
        SoundEffectInstance radio04SoundInstance;
        SoundEffect radio05Sound;
        SoundEffectInstance radio05SoundInstance;
        SoundEffect radio06Sound;
        SoundEffectInstance radio06SoundInstance;
        SoundEffect radio07Sound;
        SoundEffectInstance radio07SoundInstance;
        SoundEffect radio08Sound;
        SoundEffectInstance radio08SoundInstance;
        SoundEffect radio09Sound;
        SoundEffectInstance radio09SoundInstance;
        SoundEffect radio10Sound;
        SoundEffectInstance radio10SoundInstance;
        SoundEffect radio11Sound;
        SoundEffectInstance radio11SoundInstance;
        SoundEffect radio12Sound;
        SoundEffectInstance radio12SoundInstance;
        SoundEffect radio13Sound;
        SoundEffectInstance radio13SoundInstance;
       
        /// <summary>
        /// Radius in pixels around the radio's emitter within which radioInteraction acts.
        /// </summary>
        int radioInteractionDistance = 100;
        /// <summary>
        /// The 13 radio clips in the order loadRadioSounds adds them; the dial steps through them
        /// in this order.
        /// </summary>
        List<SoundEffectInstance> radioSounds = new List<SoundEffectInstance>();
        /// <summary>
        /// Which TV channel tvInteraction last chose: false for channel 0, true for channel 1.
        /// </summary>
        bool newsOn = false;
        /// <summary>
        /// Index into radioSounds of the clip that Space plays next; it wraps from 12 back to 0.
        /// </summary>
        int radioPosition = 0;
        /// <summary>
        /// Landmark sounds with icons but no interaction; Update3D keeps their listeners on the
        /// player.
        /// </summary>
        Sonido fountain;
        Sprite fountainTexture;
        Sonido church;
        Sprite churchTexture;
        Sonido birds;
        Sprite birdsTexture;
        

        /// <summary>
        /// Set only on defeat in the fight. While it is true the update runs only the pause timer,
        /// and play resumes by itself after more than 10 seconds.
        /// </summary>
        bool paused = false;
        bool pauseKeyDown = false;
        bool pausedForGuide = false;
        /// <summary>
        /// The cues and instances that Pause found playing and paused, the ones Resume plays on.
        /// </summary>
        List<object> pausedSounds = new List<object>();

        /// <summary>
        /// Radius of the fight. The man's other rings are fixed at 150 px for the breath and 200 px
        /// for the dog's growl.
        /// </summary>
        int crazyLaughInteractionDistance = 100;

        /// <summary>
        /// Positions in screen pixels. The positional sounds get them as (X, 0, Y), so a sound's
        /// emitter Z is the screen Y, and the distance helpers turn it back the same way.
        /// </summary>
        Vector2 babyPos = new Vector2(120, 300);
        Vector2 motherPos = new Vector2(800, 300);
        Vector2 radioPos = new Vector2(100, 50);
        Vector2 manPos = new Vector2(80, 660);
        Vector2 fountainPos = new Vector2(0, 0);
        Vector2 churchPos = new Vector2(280, 380);
        Vector2 birdsPos = new Vector2(600, 680);
        /// <summary>
        /// The keys' point; keysInteraction acts within 40 px of it.
        /// </summary>
        Vector2 keysPos = new Vector2(960, 650);
        int keysInteractionDistance = 40;
        /// <summary>
        /// The glass's point; the break plays when the player comes within 30 px.
        /// </summary>
        Vector2 glassPos = new Vector2(900, 600);
        int glassInteractionDistance = 30;
        /// <summary>
        /// The TV's point, shared by both channels; tvInteraction acts within 50 px.
        /// </summary>
        Vector2 tvPos = new Vector2(875, 700);
        int tvInteractionDistance = 50;
        /// <summary>
        /// The dog's point; dogSceneInteraction acts within dogInteractionDistance of it.
        /// </summary>
        Vector2 dogPos = new Vector2(500, 500);
        /// <summary>
        /// Space-held updates counted in the current fight; 100 of them win it, and leaving the
        /// range sets it back to 0.
        /// </summary>
        int hits = 0;

        /// <summary>
        /// Set when the keys are picked up. It stops the keys being drawn, ends keysInteraction and
        /// lets Space near the dog free it.
        /// </summary>
        bool keysCatched = false;
        bool keysInteractionPlay = true;
        Sprite keysTexture;
        Texture2D keysCircleTexture;
        Sprite keysCircle;
        Sprite radioSoundTexture;
        Sprite tvSoundTexture;
        Sprite doorSoundTexture;
        Sprite glassSoundTexture;

        int elapsed = 0;
        int elapsedCounter = 0;

        /// <summary>
        /// Pause timer: whole seconds spent paused after a lost fight, counted the same way as the
        /// car timer.
        /// </summary>
        float elapsedPause = 0.0f;
        int elapsedCounterPause = 0;
        
        /// <summary>
        /// Fight timer: whole seconds spent within the man's range in one attempt; at 10 the
        /// attempt is lost.
        /// </summary>
        float elapsedFight = 0.0f;
        int elapsedCounterFight = 0;

        /// <summary>
        /// Rain timer: the rain starts each time it passes 300 seconds.
        /// </summary>
        float elapsedRain = 0.0f;
        int elapsedCounterRain = 0;

        /// <summary>
        /// Plane timer: the plane passes each time it passes 600 seconds.
        /// </summary>
        float elapsedPlane = 0.0f;
        int elapsedCounterPlane = 0;

        /// <summary>
        /// XACT objects built from files in Content. Every positional sound takes soundBank, and
        /// engine.Update runs on each update of play so cue changes take effect.
        /// </summary>
        AudioEngine engine;
        SoundBank soundBank;
        WaveBank waveBank;

        /// <summary>
        /// The finale, started when the final timer passes 1800 seconds.
        /// </summary>
        SoundEffect final;
        SoundEffectInstance finalInstance;
        /// <summary>
        /// Final timer: whole seconds of play; past 30 × 60 = 1800 the ending starts.
        /// </summary>
        float elapsedFinal = 0.0f;
        int elapsedCounterFinal = 0;

        /// <summary>
        /// Coma timer: whole seconds since the ending started; past 5 × 33 = 165 the coma begins.
        /// </summary>
        float elapsedComa = 0.0f;
        int elapsedCounterComa = 0;

        /// <summary>
        /// Set when the finale starts; only then does the coma timer run.
        /// </summary>
        bool ending = false;
        /// <summary>
        /// Set when the coma timer passes 165 seconds; from then on Update does nothing more for
        /// play.
        /// </summary>
        bool coma = false;
        /// <summary>
        /// Asks Update to move the player to the respawn point on the next update of play; set on
        /// defeat and again when the pause ends.
        /// </summary>
        bool respawnPending = false;
        /// <summary>
        /// Set each update of play by playerInsideHouseInteraction from playerIsOnRoad; UpdateInput
        /// then makes the road footsteps the ones heard.
        /// </summary>
        bool isRoad = false;

        /// <summary>
        /// Rings drawn around the TV, glass and radio at their interaction radii.
        /// </summary>
        Sprite tvCircle;
        Texture2D tvCircleTexture;

        Sprite glassCircle;
        Texture2D glassCircleTexture;
        /// <summary>
        /// A 1 by 1 white texture that DrawLine tints and stretches into the gray road bands.
        /// </summary>
        Texture2D blank;
        /// <summary>
        /// Lets the car hit play once per contact. It is set back to true on any update the car
        /// runs 30 px or more from the player.
        /// </summary>
        bool carHit = true;
        Sprite radioCircle;
        Texture2D radioCircleTexture;
        /// <summary>
        /// False until PlayIntro has played the intro through; Update runs no play while it is
        /// false.
        /// </summary>
        bool introFinished = false;
        /// <summary>
        /// Draw draws nothing while this is false, yet Update runs play either way. The M key hands
        /// its current value to VerificationMenuScreen.
        /// </summary>
        public bool mapVisible = false;
        public GameplayScreen()
        {
            // The screen fades in over 1.5 seconds and out over 0.5 seconds when the screen
            // manager transitions it.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The manager is made on the first load only and roots at Content.
            if (blindfoldContent == null)
                blindfoldContent = new ContentManager(ScreenManager.Game.Services, "Content");

            blindfoldContent.RootDirectory = "Content";

            // The engine, sound bank and wave bank must exist before any positional sound is made,
            // since each one takes soundBank.
            engine = new AudioEngine("Content\\SoundPrototype.xgs");
            soundBank = new SoundBank(engine, "Content\\Sound Bank.xsb");
            waveBank = new WaveBank(engine, "Content\\Wave Bank.xwb");

            // device must be set here, before blank and before the first CreateCircle call in
            // loadPlayer.
            device = GameStateManagementGame.GetGraphicsDeviceManager().GraphicsDevice;
            // The grass tile that DrawScenery lays over the whole background.
            background = blindfoldContent.Load<Texture2D>("tree");

            // One white pixel, so DrawLine can tint and stretch it into a band of any color and
            // size.
            blank = new Texture2D(device, 1, 1);
            blank.SetData<Color>(new Color[] { Color.White });

            // The order matters: loadSound first, which also starts the music bed; loadRoads
            // before the car, which reads perpRoad1; loadHouse before loadHouseSounds, which read
            // the wall lines; and loadPlayer before every positional sound, since each takes the
            // player's position as its listener.
            loadSound();
            loadRoads();           
            loadBuildings();
            loadHouse();   
            loadPlayer();

            loadRadioSounds();
            loadHouseSounds();
            loadReferenceSounds();
      
            //CAR
            car = new Sprite();
            // The car starts at X 0, the left edge, centered across perpRoad1's width: Y = 100 +
            // width / 2. Update moves it 1 px right per update while it is shown.
            car.LoadContent(blindfoldContent, "car");
            car.Position.X = 0;
            car.Position.Y = perpRoad1.Position.Y + (perpRoad1.getWidth() / 2);
            // The car's sound starts where the car is; Update moves its emitter with the car, and
            // Update3D does not touch it.
            carSound = new Sonido(new Vector3(car.Position.X, 0f, car.Position.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "car", true);

            carCircle = new Sprite();            
            // The circle takes the car's width as its radius, so its ring is twice the car's width
            // across.
            carCircleTexture = CreateCircle(car.getWidth());
            carCircle.LoadContent(blindfoldContent, carCircleTexture);
            carCircle.Position.X = 0;
            carCircle.Position.Y = perpRoad1.Position.Y + (perpRoad1.getWidth() / 2);
                        
            //DOG
            if (dogFree == false)
            {
                // These flags start false, so a fresh screen builds the dog, the keys and the man.
                // Each sprite and circle takes its sound's emitter X and Z as its screen X and Y.
                dogGanir = new Sonido(new Vector3(dogPos.X, 0f, dogPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "dog-ganir", true);

                dogSoundTexture = new Sprite();
                dogSoundTexture.LoadContent(blindfoldContent, "dog");
                dogSoundTexture.Position.X = dogGanir.getEmitterPos().X;
                dogSoundTexture.Position.Y = dogGanir.getEmitterPos().Z;

                dogCircle = new Sprite();
                dogCircleTexture = CreateCircle(dogInteractionDistance);
                dogCircle.LoadContent(blindfoldContent, dogCircleTexture);
                dogCircle.Position.X = dogGanir.getEmitterPos().X;
                dogCircle.Position.Y = dogGanir.getEmitterPos().Z;
            }

            //KEYS   
            if (keysCatched == false)
            {
                // The keys' sprite and its 40 px ring sit on keysPos, the same point
                // getKeysDistance measures to.
                keysTexture = new Sprite();
                keysTexture.LoadContent(blindfoldContent, "key");
                keysTexture.Position.X = keysPos.X;
                keysTexture.Position.Y = keysPos.Y;

                keysCircle = new Sprite();
                keysCircleTexture = CreateCircle(keysInteractionDistance);
                keysCircle.LoadContent(blindfoldContent, keysCircleTexture);
                keysCircle.Position.X = keysTexture.Position.X;
                keysCircle.Position.Y = keysTexture.Position.Y;
            }

            // The baby and mother come after loadPlayer, since their sounds take the player's
            // position.
            loadBabyAndMotherSounds();

            //CRAZY
            if (crazyDefeated == false)
            {
                // The laugh sits at manPos, (80, 660). Its emitter is the point fightInteraction
                // measures every ring from.
                laugh = new Sonido(new Vector3(manPos.X, 0f, manPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "laugh", true);
                crazyLaughTexture = new Sprite();
                crazyLaughTexture.LoadContent(blindfoldContent, "man");
                crazyLaughTexture.Position.X = laugh.getEmitterPos().X;
                crazyLaughTexture.Position.Y = laugh.getEmitterPos().Z;

                crazyLaughCircle = new Sprite();
                crazyLaughCircleTexture = CreateCircle(crazyLaughInteractionDistance);
                crazyLaughCircle.LoadContent(blindfoldContent, crazyLaughCircleTexture);
                crazyLaughCircle.Position.X = laugh.getEmitterPos().X;
                crazyLaughCircle.Position.Y = laugh.getEmitterPos().Z;
            }

            // PlayIntro holds LoadContent until the intro song stops, then sets introFinished and
            // starts the ambiance.
            if (introFinished == false)
            {
                PlayIntro(intro);
            }

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            gameFont = content.Load<SpriteFont>("gamefont");

            // ResetElapsedTime after the one-second sleep tells the game not to catch up on the
            // time spent loading, so the first update does not see one long frame.
            Thread.Sleep(1000);
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Unloading both managers frees the assets they loaded; the sound bank and wave bank
            // are disposed before the engine they were made with.
            content.Unload();
            blindfoldContent.Unload();
            soundBank.Dispose();
            waveBank.Dispose();
            engine.Dispose();
            // Textures made with new Texture2D are not owned by a content manager, so Unload does
            // not free them and each is disposed here. On a fresh screen LoadContent sets all
            // eleven.
            foreach (Texture2D texture in new[] { blank, playerCircleTexture, carCircleTexture, dogCircleTexture, keysCircleTexture, babyCircleTexture,
                motherCircleTexture, crazyLaughCircleTexture, tvCircleTexture, glassCircleTexture, radioCircleTexture })
                texture.Dispose();
        }

        /// <summary>
        /// Each update of play runs in this order: the respawn if asked, the timers, the car, the
        /// finale and coma checks, the rain and plane, then UpdateInput, Update3D, engine.Update
        /// and the interactions, and last the keys are stored. While paused only the pause timer
        /// runs; in coma nothing runs.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
        {
            // false is passed for coveredByOtherScreen so the base transition does not treat this
            // screen as covered; the covered case only drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);
            // pauseAlpha moves 1/32 per update toward 1 when covered and toward 0 when not, so a
            // full fade takes 32 updates; Draw darkens the screen by it.
            if (coveredByOtherScreen == true)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            // IsActive comes from the base GameScreen; play runs only when it holds and the intro
            // has finished.
            if (IsActive)
            {
                if (introFinished == true)
                {
                    // Read once for the whole update, then kept as oldInteractionState once every
                    // interaction has compared against the previous value.
                    KeyboardState currentState = Keyboard.GetState();

                    // Play runs only when neither paused nor in coma; the else branch handles the
                    // pause timer.
                    if (paused == false && coma == false)
                    {
                        // respawnPending asks for a one-off move to the respawn point (screenWidth -
                        // 100, 50) on the first update of play after it was set. It is cleared
                        // first so the move happens only once.
                        if (respawnPending == true)
                        {
                            respawnPending = false;
                            respawnPlayer();
                        }

                        isNearBaby();
                        //CAR
                        elapsedCar += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        elapsedCounterCar += (int)elapsedCar;

                        if (elapsedCar >= 1)
                            elapsedCar = 0;

                        elapsedRain += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        elapsedCounterRain += (int)elapsedRain;

                        if (elapsedRain >= 1)
                            elapsedRain = 0;

                        elapsedPlane += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        elapsedCounterPlane += (int)elapsedPlane;

                        if (elapsedPlane >= 1)
                            elapsedPlane = 0;

                        elapsedFinal += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        elapsedCounterFinal += (int)elapsedFinal;

                        if (elapsedFinal >= 1)
                            elapsedFinal = 0;

                        // The coma timer runs only after the finale has started.
                        if (ending == true)
                        {
                            elapsedComa += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            elapsedCounterComa += (int)elapsedComa;

                            if (elapsedComa >= 1)
                                elapsedComa = 0;
                        }

                        // After more than 2 seconds the car is shown and driven. Past 400 seconds
                        // it is hidden, both car timers are zeroed, and car and circle go back to
                        // X 0, so a new run shows it again once the counter passes 2.
                        if (elapsedCounterCar > 2)
                        {
                            showCar = true;
                            if (elapsedCounterCar > 400) //TEMPO QUE O CARRO FICA NA CENA
                            {
                                showCar = false;
                                elapsedCar = 0.0f;
                                elapsedCounterCar = 0;
                                elapsedCarPassingBy = 0.0f;
                                elapsedCounterCarPassingBy = 0;

                                car.Position.X = 0;
                                car.Position.Y = perpRoad1.Position.Y + (perpRoad1.getWidth() / 2);
                                carCircle.Position.X = 0;
                                carCircle.Position.Y = perpRoad1.Position.Y + (perpRoad1.getWidth() / 2);
                            }

                            Console.WriteLine(getCarDistance());
                            // Within 30 px the hit plays once per contact: carHit goes false on
                            // the first close update and back to true once the car is 30 px or
                            // more away.
                            if (getCarDistance() < carRadius)
                            {
                                if (carHit == true)
                                {
                                    carHit = false;
                                    breaksSoundInstance.Play();
                                    // The empty loop holds this update until the brakes sound
                                    // stops playing, so the hit sounds follow it rather than
                                    // overlap it.
                                    while (breaksSoundInstance.State == SoundState.Playing) { }
                                    // The hit, the player's hit with argh, and the grunts each
                                    // play only if their own instance is stopped, and each check
                                    // is reached only when the one before it passed.
                                    if (hitSoundInstance.State == SoundState.Stopped)
                                    {
                                        hitSoundInstance.Play();
                                        if (playerHitSoundInstance.State == SoundState.Stopped)
                                        {
                                            playerHitSoundInstance.Play();
                                            arghSoundInstance.Play();
                                            if (gruntsInstance.State == SoundState.Stopped)
                                            {
                                                gruntsInstance.Play();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                carHit = true;
                            }

                            // The car moves 1 px per update, so its speed follows the update rate.
                            // Its sound's emitter follows it, and its listener is set to the
                            // player here.
                            car.Position.X += 1;
                            carCircle.Position.X += 1;

                            carSound.setEmitterPos(new Vector3(car.Position.X, 0f, car.Position.Y));
                            carSound.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
                        }



                        // After more than 1800 seconds the ending starts and the finale plays if
                        // it is stopped. The counter is zeroed, so this fires again 1800 seconds
                        // later, when the finale restarts only if it has ended.
                        if (elapsedCounterFinal > 30 * 60)
                        {
                            ending = true;
                            elapsedFinal = 0;
                            elapsedCounterFinal = 0;

                            if (finalInstance.State == SoundState.Stopped)
                            {
                                finalInstance.Play();
                            }
                        }

                        // The coma stops every positional cue that is playing, and the rain and
                        // plane, then leaves the update at once.
                        if (elapsedCounterComa > 5 * 33)
                        {
                            coma = true;

                            // Each cue is stopped only when it reports playing; these cues end as
                            // authored.
                            if (radioLonely.getCue().IsPlaying)
                                radioLonely.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (dogGanir.getCue().IsPlaying)
                                dogGanir.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (carSound.getCue().IsPlaying)
                                carSound.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (staticSound.getCue().IsPlaying)
                                staticSound.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (laugh.getCue().IsPlaying)
                                laugh.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (babyCry.getCue().IsPlaying)
                                babyCry.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (babyHappy.getCue().IsPlaying)
                                babyHappy.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (babyWithPlayer.getCue().IsPlaying)
                                babyWithPlayer.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (motherSad.getCue().IsPlaying)
                                motherSad.getCue().Stop(AudioStopOptions.AsAuthored);
                            // Stop(true) on a SoundEffectInstance stops it at once.
                            if (rainSoundInstance.State == SoundState.Playing)
                                rainSoundInstance.Stop(true);
                            if (planeSoundInstance.State == SoundState.Playing)
                                planeSoundInstance.Stop(true);
                            if (babyMusicBox.getCue().IsPlaying)
                                babyMusicBox.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (tvSoundChannel0.getCue().IsPlaying)
                                tvSoundChannel0.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (tvSoundChannel1.getCue().IsPlaying)
                                tvSoundChannel1.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (glassBreak.getCue().IsPlaying)
                                glassBreak.getCue().Stop(AudioStopOptions.AsAuthored);
                            if (doorSqueak.getCue().IsPlaying)
                                doorSqueak.getCue().Stop(AudioStopOptions.AsAuthored);
                            
                            
                            // The music bed is muted rather than stopped. Nothing after this point
                            // is left running to set the volume again: the rest of this update,
                            // whose house check would turn it back up, is skipped.
                            MediaPlayer.Volume = 0;
                            return;
                        }

                        // The rain starts every 300 seconds if it is not already playing, at half
                        // volume indoors; playerInsideHouseInteraction keeps setting its volume as
                        // the player moves in and out.
                        if (elapsedCounterRain > 5 * 60)
                        {
                            elapsedRain = 0;
                            elapsedCounterRain = 0;

                            if (rainSoundInstance.State == SoundState.Stopped)
                            {
                                if (isInside == true)
                                    rainSoundInstance.Volume = 0.5f;
                                else
                                    rainSoundInstance.Volume = 1;
                                rainSoundInstance.Play();
                            }
                        }

                        // The plane passes every 600 seconds if it is not already playing, at 0.08
                        // indoors and 0.2 outdoors.
                        if (elapsedCounterPlane > 5 * 120)
                        {
                            elapsedPlane = 0;
                            elapsedCounterPlane = 0;

                            if (planeSoundInstance.State == SoundState.Stopped)
                            {
                                if (isInside == true)
                                    planeSoundInstance.Volume = 0.08f;
                                else
                                    planeSoundInstance.Volume = 0.2f;
                                planeSoundInstance.Play();
                            }
                        }

                        // Input runs before Update3D so the listeners take this update's position
                        // and heading; engine.Update then applies the new cue settings.
                        UpdateInput();
                        Update3D();
                        engine.Update();

                        // The interactions run in this order, each measuring from the player's
                        // position after this update's move. A defeat in fightInteraction sets
                        // paused, which takes effect on the next update.
                        dogSceneInteraction();
                        keysInteraction();
                        radioInteraction();
                        tvInteraction();
                        motherInteraction();
                        babyInteraction();
                        fightInteraction(gameTime);
                        playerInsideHouseInteraction();
                        // It is stored only on updates of play, so the first compare after a pause
                        // is against the last keys seen before it.
                        oldInteractionState = currentState;
                    }
                    else
                    {
                        // While paused after a lost fight, and not in coma, only this pause timer
                        // runs.
                        if (coma == false)
                        {
                            elapsedPause += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            elapsedCounterPause += (int)elapsedPause;

                            if (elapsedPause >= 1)
                                elapsedPause = 0;

                            // After more than 4 seconds paused the laugh cue is paused, if
                            // playing.
                            if (elapsedCounterPause > 4)
                            {
                                if (laugh.getCue().IsPlaying)
                                {
                                    laugh.getCue().Pause();
                                }
                            }

                            // After more than 10 seconds play resumes: paused clears, the respawn
                            // is asked for, the music and the paused laugh resume and the grunts
                            // play if stopped. elapsedPause is not zeroed, so a part second it
                            // holds carries into the next pause.
                            if (elapsedCounterPause > 10)
                            {
                                paused = false;
                                elapsedCounterPause = 0;
                                respawnPending = true;
                                // This undoes the MediaPlayer.Pause made on defeat in
                                // fightInteraction.
                                MediaPlayer.Resume();

                                if (gruntsInstance.State == SoundState.Stopped)
                                {
                                    gruntsInstance.Play();
                                }

                                if (laugh.getCue().IsPaused)
                                {
                                    laugh.getCue().Resume();
                                }


                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the keyboard once, picks the step length and which footstep sound is heard, moves
        /// the player along angle with Up or against it with Down when the new point is inside the
        /// area and clear of buildings and walls, turns with Left and Right, and stores the keys in
        /// oldState.
        /// </summary>
        protected void UpdateInput()
        {
            KeyboardState currentState = Keyboard.GetState();

            // distance is this update's step in pixels: 0.5 running outdoors, 0.2 walking. It
            // stays 0 while LeftShift is held indoors and on the update LeftShift is let go, so Up
            // and Down then move nothing.
            float distance = 0;
            Vector2 tempPlayerSpritePosition;
            tempPlayerSpritePosition.X = player.Position.X;
            tempPlayerSpritePosition.Y = player.Position.Y;

            bool slowSteps = false;

            // Escape opens the pause menu for this screen on any update the key is seen down.
            if (currentState.IsKeyDown(Keys.Escape))
            {
                ScreenManager.AddScreen(new PauseMenuScreen(this), ControllingPlayer);
            }

            // M acts only on the update it goes down, handing VerificationMenuScreen this screen
            // and the current mapVisible.
            if (currentState.IsKeyDown(Keys.M) && oldState.IsKeyUp(Keys.M))
            {
                ScreenManager.AddScreen(new VerificationMenuScreen(this, mapVisible), ControllingPlayer);
            } 
            // Running needs LeftShift held outdoors; slowSteps marks running for the sound choice
            // below.
            if (currentState.IsKeyDown(Keys.LeftShift))
            {
                if (isInside == false)
                {
                    slowSteps = true;
                    // A running step is 0.5 px, two and a half times the 0.2 px walking step.
                    distance = 0.5f;
                }
            }
            else if (oldState.IsKeyUp(Keys.LeftShift))
            {
                distance = 0.2f;
                slowSteps = false;
                // With LeftShift neither held nor just released, the running sound stops if it was
                // playing.
                if (runningSoundInstance.State == SoundState.Playing)
                    runningSoundInstance.Stop();
            }

            // All three footstep sounds play together while walking, and these volumes pick the
            // one heard: gravel at 0.5 by default, indoor at 0.6 inside, and road at 0.6 on the
            // road, which is checked last and so wins.
            stepsSoundInstance.Volume = 0.5f;
            stepsRoadSoundInstance.Volume = 0f;
            stepsIndoorSoundInstance.Volume = 0f;

            if (isInside == true)
            {
                stepsSoundInstance.Volume = 0f;
                stepsRoadSoundInstance.Volume = 0f;
                stepsIndoorSoundInstance.Volume = 0.6f;
            }

            if (isRoad == true)
            {
                stepsSoundInstance.Volume = 0f;
                stepsRoadSoundInstance.Volume = 0.6f;
                stepsIndoorSoundInstance.Volume = 0f;
            }

            // Walking restarts each footstep instance that has stopped, so they repeat as they end
            // while Up is held; running stops them and plays the running sound instead.
            if (currentState.IsKeyDown(Keys.Up))
            {
                if (slowSteps == false)
                {
                    if (stepsSoundInstance.State == SoundState.Stopped)
                    {
                        stepsSoundInstance.Play();

                        // The dog's panting restarts together with the gravel steps, not when it
                        // ends by itself.
                        if (dogFree == true)
                            dogWalkingSoundInstance.Play();
                    }

                    if (stepsIndoorSoundInstance.State == SoundState.Stopped)
                    {
                        stepsIndoorSoundInstance.Play();
                    }

                    if (stepsRoadSoundInstance.State == SoundState.Stopped)
                    {
                        stepsRoadSoundInstance.Play();
                    }
                }
                else
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();

                    if (stepsIndoorSoundInstance.State == SoundState.Playing)
                        stepsIndoorSoundInstance.Stop();

                    if (stepsRoadSoundInstance.State == SoundState.Playing)
                        stepsRoadSoundInstance.Stop();

                    if (runningSoundInstance.State == SoundState.Stopped)
                    {
                        runningSoundInstance.Play();

                        if (dogFree == true)
                            dogWalkingSoundInstance.Play();
                    }
                }

                // The step is tried on a copy first. Example: angle 0 and distance 0.2 move X by
                // 0.2 and Y by 0; angle π/2 moves Y by 0.2, down the screen.
                tempPlayerSpritePosition.X += (float)Math.Cos(angle) * distance;
                tempPlayerSpritePosition.Y += (float)Math.Sin(angle) * distance;

                // The step is taken only if the new point lies in (0, 1000] by (0, 720] and
                // UpdateCollision finds no overlap; otherwise the bump sound plays and the player
                // stays put.
                if ((tempPlayerSpritePosition.X <= screenWidth && tempPlayerSpritePosition.X > 0) && (tempPlayerSpritePosition.Y <= screenHeight && tempPlayerSpritePosition.Y > 0))
                {
                    if (UpdateCollision(tempPlayerSpritePosition) == false)
                    {
                        // Sprite and circle move by the same offset, so the circle stays where it
                        // was placed relative to the player.
                        player.Position.X += (float)Math.Cos(angle) * distance;
                        player.Position.Y += (float)Math.Sin(angle) * distance;

                        playerCircle.Position.X += (float)Math.Cos(angle) * distance;
                        playerCircle.Position.Y += (float)Math.Sin(angle) * distance;
                    }
                    else
                        bumpSoundInstance.Play();
                }
                else
                    bumpSoundInstance.Play();
            }
            else if (oldState.IsKeyDown(Keys.Up)) //key up and previous state is key down turns whatever (in this case the movement) off.
            {
                // Letting go of Up stops the gravel and road steps, and the running sound when
                // running; the indoor steps run on to their end.
                if (slowSteps == false)
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();

                    if (stepsRoadSoundInstance.State == SoundState.Playing)
                        stepsRoadSoundInstance.Stop();
                }
                else
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();

                    if (stepsRoadSoundInstance.State == SoundState.Playing)
                        stepsRoadSoundInstance.Stop();

                    if (runningSoundInstance.State == SoundState.Playing)
                        runningSoundInstance.Stop();
                }
            }
            // Down mirrors Up with the step subtracted, so the player backs away from its heading.
            // When walking it starts all three footsteps together, but only once the gravel one
            // has stopped.
            if (currentState.IsKeyDown(Keys.Down))
            {
                if (slowSteps == false)
                {
                    if (stepsSoundInstance.State == SoundState.Stopped)
                    {
                        stepsSoundInstance.Play();
                        stepsRoadSoundInstance.Play();
                        stepsIndoorSoundInstance.Play();

                        if (dogFree == true)
                            dogWalkingSoundInstance.Play();
                    }
                }
                else
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();

                    if (stepsRoadSoundInstance.State == SoundState.Playing)
                        stepsRoadSoundInstance.Stop();

                    if (runningSoundInstance.State == SoundState.Stopped)
                    {
                        runningSoundInstance.Play();

                        if (dogFree == true)
                            dogWalkingSoundInstance.Play();
                    }

                }

                tempPlayerSpritePosition.X -= (float)Math.Cos(angle) * distance;
                tempPlayerSpritePosition.Y -= (float)Math.Sin(angle) * distance;

                if ((tempPlayerSpritePosition.X <= screenWidth && tempPlayerSpritePosition.X > 0) && (tempPlayerSpritePosition.Y <= screenHeight && tempPlayerSpritePosition.Y > 0))
                {
                    if (UpdateCollision(tempPlayerSpritePosition) == false)
                    {
                        player.Position.X -= (float)Math.Cos(angle) * distance;
                        player.Position.Y -= (float)Math.Sin(angle) * distance;

                        playerCircle.Position.X -= (float)Math.Cos(angle) * distance;
                        playerCircle.Position.Y -= (float)Math.Sin(angle) * distance;
                    }
                    else
                        bumpSoundInstance.Play();
                }
                else
                    bumpSoundInstance.Play();
            }
            else if (oldState.IsKeyDown(Keys.Down)) //key up and previous state is key down turns whatever (in this case the movement) off.
            {
                // Letting go of Down stops only the gravel steps, and the running sound when
                // running.
                if (slowSteps == false)
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();
                }
                else
                {
                    if (stepsSoundInstance.State == SoundState.Playing)
                        stepsSoundInstance.Stop();

                    if (runningSoundInstance.State == SoundState.Playing)
                        runningSoundInstance.Stop();
                }
            }

            // Left turns by one degree per update. Past -π, angle becomes -angle - rotationSpeed,
            // which lands within one step below π. Example: -3.1500 becomes 3.1500 - 0.0175 =
            // 3.1325.
            if (currentState.IsKeyDown(Keys.Left))
            {
                angle -= rotationSpeed;

                if (angle < (-Math.PI))
                {
                    angle = (-1 * angle) - rotationSpeed;
                }
            }

            // Right mirrors Left: past π, angle becomes -angle + rotationSpeed, which lands within
            // one step above -π.
            if (currentState.IsKeyDown(Keys.Right))
            {
                angle += rotationSpeed;
                if (angle > Math.PI)
                {
                    angle = (-1 * angle) + rotationSpeed;
                }
            }

            // Stored last, so every edge check above compared against the previous update's keys.
            oldState = currentState;
        }

        /// <summary>
        /// Draws within the SpriteBatch that Draw begins, back to front: grass, roads, gray road
        /// bands, player, buildings, walls, the things still in play, then the radio, TV, door,
        /// glass and landmarks. The freed dog, the picked-up keys and baby, the mother once she has
        /// the baby and the beaten man are left out by their flags.
        /// </summary>
        private void DrawScenery()
        {
            // 25 × 25 tiles of 48 px cover 1200 by 1200, more than the 1000 by 720 area.
            for (int i = 0; i < 25; i++)
            {
                for (int j = 0; j < 25; j++)
                {
                    ScreenManager.SpriteBatch.Draw(background, new Rectangle(i * 48, j * 48, 48, 48), Color.White);
                }
            }

            mainRoad.Draw(ScreenManager.SpriteBatch, 1, 0, false);
            // 1.57 is about π/2, so the two perpendicular roads are drawn turned a quarter turn,
            // one each way.
            perpRoad1.Draw(ScreenManager.SpriteBatch, 1, 1.57f, false);
            perpRoad2.Draw(ScreenManager.SpriteBatch, 1, -1.57f, false);

            // The horizontal band covers Y 100 to 180 across the whole width; the vertical one,
            // turned a quarter turn, covers X 400 to 480 down the whole height. These are the
            // bands playerIsOnRoad tests.
            DrawLine(ScreenManager.SpriteBatch, blank, 80, Color.Gray, new Vector2(0, 100), new Vector2(screenWidth, 100));
            DrawLine(ScreenManager.SpriteBatch, blank, 80, Color.Gray, new Vector2(480, 0), new Vector2(480, screenHeight));

            // The player is drawn before the buildings and walls, so they are drawn over it.
            player.Draw(ScreenManager.SpriteBatch, 0.25f, angle, true);

            foreach (Sprite s in buildings)
            {
                s.Draw(ScreenManager.SpriteBatch, 1f, 0, false);
            }

            foreach (Sprite s in house)
            {
                s.Draw(ScreenManager.SpriteBatch, 1f, 0, false);
            }

            if (dogFree == false)
            {
                dogSoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
                dogCircle.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            }

            if (keysCatched == false)
            {
                keysTexture.Draw(ScreenManager.SpriteBatch, 0.5f, 0, true);
                keysCircle.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            }

            if (playerHasBaby == false)
            {
                babySoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
                babyCircle.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            }

            if (motherHasbaby == false)
            {
                motherSoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
                motherCircle.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            }

            if (crazyDefeated == false)
            {
                crazyLaughTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
                crazyLaughCircle.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            }

            if (showCar == true)
            {
                car.Draw(ScreenManager.SpriteBatch, 1, 0, true);
                carCircle.Draw(ScreenManager.SpriteBatch, 1, 0, true);
            }


            // The radio, TV, door, glass and landmarks are drawn whatever their state.
            radioSoundTexture.Draw(ScreenManager.SpriteBatch, 0.6f, 0, true);
            radioCircle.Draw(ScreenManager.SpriteBatch, 1, 0, true);

            tvSoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            tvCircle.Draw(ScreenManager.SpriteBatch, 1, 0, true);

            doorSoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);            
            
            glassSoundTexture.Draw(ScreenManager.SpriteBatch, 1f, 0, true);
            glassCircle.Draw(ScreenManager.SpriteBatch, 1, 0, true);

            fountainTexture.Draw(ScreenManager.SpriteBatch, 1, 0, true);
            churchTexture.Draw(ScreenManager.SpriteBatch, 0.8f, 0, true);
            birdsTexture.Draw(ScreenManager.SpriteBatch, 0.6f, 0, true);                                    
        }

        /// <summary>
        /// Draws the gameplay screen behind the pause menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn unless mapVisible is set, not even the clear or the fade.
            if (!mapVisible) return;

            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.CornflowerBlue, 0, 0);
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            DrawScenery();

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: fully on screen (TransitionAlpha 1) and fully covered (pauseAlpha 1)
                // gives Lerp(0, 1, 0.5) = 0.5, half black; with nothing covering, the alpha is 1 -
                // TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        private void LogToFile(string message)
        {
            if (!File.Exists("C:\\log.txt"))
            {
                FileStream fs = File.Create("C:\\log.txt");
                fs.Close();

                using (StreamWriter isw = new StreamWriter("C:\\log.txt", true))
                {
                    isw.WriteLine(message);
                    isw.Close();
                }                
            }
            else
            {
                using (StreamWriter isw = new StreamWriter("C:\\log.txt", true))
                {
                    isw.WriteLine(message);
                    isw.Close();
                }
            }
        }

        /// <summary>
        /// Returns a double in [minimum, maximum). Example: (0, 3) with NextDouble giving 0.6
        /// returns 1.8.
        /// </summary>
        public double GetRandomNumber(double minimum, double maximum)
        {
            Random random = new Random();
            return random.NextDouble() * (maximum - minimum) + minimum;
        }

        /// <summary>
        /// Builds a transparent square of side 2 × radius + 2 with a one-pixel white ring of the
        /// given radius, stepping the angle by 1 / radius so neighbouring points land about one
        /// pixel apart. Example: radius 100 gives a 202 by 202 texture and 629 steps around the
        /// ring.
        /// </summary>
        public Texture2D CreateCircle(int radius)
        {
            int outerRadius = radius * 2 + 2; // So circle doesn't go out of bounds
            Texture2D texture = new Texture2D(device, outerRadius, outerRadius);

            Color[] data = new Color[outerRadius * outerRadius];

            // Colour the entire texture transparent first.
            for (int i = 0; i < data.Length; i++)
                data[i] = Color.Transparent;

            // Work out the minimum step necessary using trigonometry + sine approximation.
            double angleStep = 1f / radius;

            // x and y each lie in 0 to 2 × radius; the + 1 in the index shifts the ring one pixel
            // right, which the spare width leaves room for. A radius of 0 makes the step infinite,
            // so only angle 0 is drawn, one pixel of a 2 by 2 texture.
            for (double angle = 0; angle < Math.PI * 2; angle += angleStep)
            {
                // Use the parametric definition of a circle: http://en.wikipedia.org/wiki/Circle#Cartesian_coordinates
                int x = (int)Math.Round(radius + radius * Math.Cos(angle));
                int y = (int)Math.Round(radius + radius * Math.Sin(angle));

                data[y * outerRadius + x + 1] = Color.White;
            }

            texture.SetData(data);
            return texture;
        }

        // Pixel is a 1px White Only Texture
        private void DrawLine(SpriteBatch batch, Texture2D blank,
             float width, Color color, Vector2 point1, Vector2 point2)
        {
            // The 1 px texture is turned to the line's angle and scaled to (length, width) with
            // its origin at point1, so one edge of the band runs from point1 to point2 and its
            // width lies to one side: for DrawScenery's bands, below Y 100 and left of X 480.
            float angle = (float)Math.Atan2(point2.Y - point1.Y, point2.X - point1.X);
            float length = Vector2.Distance(point1, point2);

            batch.Draw(blank, point1, null, color,
                       angle, Vector2.Zero, new Vector2(length, width),
                       SpriteEffects.None, 0);
        }

        /// <summary>
        /// Sets up three landmark sounds, each with an icon at its emitter: the fountain at (800,
        /// 60), the church at churchPos and the birds at birdsPos. They have no interaction;
        /// Update3D keeps their listeners on the player.
        /// </summary>
        private void loadReferenceSounds() {
            //Reference Sounds
            fountain = new Sonido(new Vector3(screenWidth - 200, 0f, 60), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "fountain", true);
            fountainTexture = new Sprite();
            fountainTexture.LoadContent(blindfoldContent, "fountain-icon");
            fountainTexture.Position.X = fountain.getEmitterPos().X;
            fountainTexture.Position.Y = fountain.getEmitterPos().Z;

            church = new Sonido(new Vector3(churchPos.X, 0f, churchPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "church", true);
            churchTexture = new Sprite();
            churchTexture.LoadContent(blindfoldContent, "church-icon");
            churchTexture.Position.X = church.getEmitterPos().X;
            churchTexture.Position.Y = church.getEmitterPos().Z;

            birds = new Sonido(new Vector3(birdsPos.X, 0f, birdsPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "birds", true);
            birdsTexture = new Sprite();
            birdsTexture.LoadContent(blindfoldContent, "birds-icon");
            birdsTexture.Position.X = birds.getEmitterPos().X;
            birdsTexture.Position.Y = birds.getEmitterPos().Z;
        }
        /// <summary>
        /// The crying and the music box sit at babyPos. babyHappy and babyWithPlayer are made with
        /// emitter and listener both at the player's load-time position, and Update3D does not move
        /// them. The mother has a short sad loop and a long story at motherPos.
        /// </summary>
        private void loadBabyAndMotherSounds() {
            //BABY
            if (playerHasBaby == false)
            {
                babyCry = new Sonido(new Vector3(babyPos.X, 0f, babyPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "baby-cry", true);
                babyHappy = new Sonido(new Vector3(player.Position.X, 0f, player.Position.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "baby-happy", false);
                babyWithPlayer = new Sonido(new Vector3(player.Position.X, 0f, player.Position.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "baby-withplayer", false);
                babyMusicBox = new Sonido(babyCry.getEmitterPos(), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "baby-musical-box", true);

                babySoundTexture = new Sprite();
                babySoundTexture.LoadContent(blindfoldContent, "baby");
                babySoundTexture.Position.X = babyCry.getEmitterPos().X;
                babySoundTexture.Position.Y = babyCry.getEmitterPos().Z;

                babyCircle = new Sprite();
                babyCircleTexture = CreateCircle(babyInteractionDistance);
                babyCircle.LoadContent(blindfoldContent, babyCircleTexture);
                babyCircle.Position.X = babySoundTexture.Position.X;
                babyCircle.Position.Y = babySoundTexture.Position.Y;
            }

            //MOTHER
            if (motherHasbaby == false)
            {
                motherSad = new Sonido(new Vector3(motherPos.X, 0f, motherPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "MotherSadShort", true);
                motherSadTalk = new Sonido(new Vector3(motherPos.X, 0f, motherPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "MotherSadLong", false);

                motherSoundTexture = new Sprite();
                motherSoundTexture.LoadContent(blindfoldContent, "woman");
                motherSoundTexture.Position.X = motherSad.getEmitterPos().X;
                motherSoundTexture.Position.Y = motherSad.getEmitterPos().Z;

                motherCircle = new Sprite();
                motherCircleTexture = CreateCircle(motherInteractionDistance);
                motherCircle.LoadContent(blindfoldContent, motherCircleTexture);
                motherCircle.Position.X = motherSoundTexture.Position.X;
                motherCircle.Position.Y = motherSoundTexture.Position.Y;
            }
            motherHappySound = blindfoldContent.Load<SoundEffect>(@"BabyMotherSounds/FoundBaby");
            motherHappySoundInstance = motherHappySound.CreateInstance();
        }

        /// <summary>
        /// The player and its 50 px ring start at (500, 50), top middle.
        /// </summary>
        private void loadPlayer() {
            //PLAYER TEXTURE
            player = new Sprite();
            player.LoadContent(blindfoldContent, "player");
            player.Position = new Vector2(screenWidth / 2, 50);

            //PLAYERS INTERACTION CIRCLE 
            playerCircle = new Sprite();
            playerCircle.Position = new Vector2(screenWidth / 2, 50);
            playerCircleTexture = CreateCircle(50);
            playerCircle.LoadContent(blindfoldContent, playerCircleTexture);

            // Initialize the rectangle which surrounds the player, giving it a size.
            playerRectangle.X = (int)player.Position.X;
            playerRectangle.Y = (int)player.Position.Y;
        }
        /// <summary>
        /// This moves the player to the respawn point, (900, 50) near the top right, once
        /// respawnPending is set.
        /// </summary>
        private void respawnPlayer() {
            //PLAYER TEXTURE
            player.Position = new Vector2(screenWidth - 100, 50);

            //PLAYERS INTERACTION CIRCLE            
            playerCircle.Position = new Vector2(screenWidth - 100, 50);

            // Initialize the rectangle which surrounds the player, giving it a size.
            playerRectangle.X = (int)player.Position.X;
            playerRectangle.Y = (int)player.Position.Y;
        }

        /// <summary>
        /// mainRoad and perpRoad1 share (400, 100) and differ only in the rotation DrawScenery
        /// gives them; perpRoad2 starts one road width lower. The car's Y comes from perpRoad1.
        /// </summary>
        private void loadRoads() {
            //Main roads
            mainRoad = new Sprite();
            mainRoad.LoadContent(blindfoldContent, "road");
            mainRoad.Position = new Vector2(400, 100);
            roads.Add(mainRoad);

            perpRoad1 = new Sprite();
            perpRoad1.LoadContent(blindfoldContent, "road");
            perpRoad1.Position = new Vector2(400, 100);
            roads.Add(perpRoad1);

            perpRoad2 = new Sprite();
            perpRoad2.LoadContent(blindfoldContent, "road");
            perpRoad2.Position = new Vector2(400, 100 + mainRoad.getWidth());
            roads.Add(perpRoad2);
        }

        /// <summary>
        /// Loads every plain sound effect and makes one instance of each with its volume. The two
        /// dog reactions loop; the others play once per Play.
        /// </summary>
        private void loadSound() {
            //SOUND
            //INTRO
            intro = blindfoldContent.Load<Song>("intro");
            //AMBIANCE
            ambiance1 = blindfoldContent.Load<Song>("city");
            //DOG ROSNAR
            dogAngrySound = blindfoldContent.Load<SoundEffect>("dog-angry");
            dogAngrySoundInstance = dogAngrySound.CreateInstance();
            dogAngrySoundInstance.Volume = 1;
            dogAngrySoundInstance.IsLooped = true;

            dogRosnarSound = blindfoldContent.Load<SoundEffect>("dog-rosnar");
            dogRosnarSoundInstance = dogRosnarSound.CreateInstance();
            dogRosnarSoundInstance.Volume = 1;
            dogRosnarSoundInstance.IsLooped = true;

            breaksSound = blindfoldContent.Load<SoundEffect>("breaks");
            breaksSoundInstance = breaksSound.CreateInstance();
            breaksSoundInstance.Volume = 1;

            hitSound = blindfoldContent.Load<SoundEffect>("bump");
            hitSoundInstance = hitSound.CreateInstance();
            hitSoundInstance.Volume = 1;

            playerHitSound = blindfoldContent.Load<SoundEffect>("playerHit");
            playerHitSoundInstance = playerHitSound.CreateInstance();
            playerHitSoundInstance.Volume = 1;
            //PLAYER GRUNTS
            grunts = blindfoldContent.Load<SoundEffect>("grunts");
            gruntsInstance = grunts.CreateInstance();
            gruntsInstance.Volume = 0.9f;
            //BREATH OF DEATH
            breathOfDeath = blindfoldContent.Load<SoundEffect>("breath-of-death");
            breathOfDeathInstance = breathOfDeath.CreateInstance();
            breathOfDeathInstance.Volume = 0.9f;
            //ARGH COM GRUNTS
            arghSound = blindfoldContent.Load<SoundEffect>("argh");
            arghSoundInstance = arghSound.CreateInstance();
            arghSoundInstance.Volume = 0.6f;
            //LUTA
            fightSound = blindfoldContent.Load<SoundEffect>("hurt");
            fightSoundInstance = fightSound.CreateInstance();
            fightSoundInstance.Volume = 0.6f;
            //PALMADAS
            punchSound1 = blindfoldContent.Load<SoundEffect>("punch1");
            punchSound1Instance = punchSound1.CreateInstance();
            punchSound1Instance.Volume = 0.7f;

            punchSound2 = blindfoldContent.Load<SoundEffect>("punch2");
            punchSound2Instance = punchSound2.CreateInstance();
            punchSound2Instance.Volume = 0.7f;

            punchSound3 = blindfoldContent.Load<SoundEffect>("punch3");
            punchSound3Instance = punchSound3.CreateInstance();
            punchSound3Instance.Volume = 0.7f;

            punchSound4 = blindfoldContent.Load<SoundEffect>("punch4");
            punchSound4Instance = punchSound4.CreateInstance();
            punchSound4Instance.Volume = 0.7f;

            // The index order here is the order fightInteraction picks from.
            punches = new SoundEffectInstance[4];
            punches[0] = punchSound1Instance;
            punches[1] = punchSound2Instance;
            punches[2] = punchSound3Instance;
            punches[3] = punchSound4Instance;
            //PASSO - UI
            stepsSound = blindfoldContent.Load<SoundEffect>("footsteps_gravel");
            stepsSoundInstance = stepsSound.CreateInstance();
            stepsSoundInstance.Volume = 0.4f;

            stepsIndoorSound = blindfoldContent.Load<SoundEffect>("steps-house");
            stepsIndoorSoundInstance = stepsIndoorSound.CreateInstance();
            stepsIndoorSoundInstance.Volume = 0.6f;

            stepsRoadSound = blindfoldContent.Load<SoundEffect>("steps-road");
            stepsRoadSoundInstance = stepsRoadSound.CreateInstance();
            stepsRoadSoundInstance.Volume = 0.6f;

            runningSound = blindfoldContent.Load<SoundEffect>("footsteps_running");
            runningSoundInstance = runningSound.CreateInstance();
            runningSoundInstance.Volume = 0.3f;

            ouchSound = blindfoldContent.Load<SoundEffect>("gruntsound");
            ouchSoundInstance = ouchSound.CreateInstance();

            bumpSound = blindfoldContent.Load<SoundEffect>("hit-wall-grunt");
            bumpSoundInstance = bumpSound.CreateInstance();
            //CHUVA
            rainSound = blindfoldContent.Load<SoundEffect>("rain");
            rainSoundInstance = rainSound.CreateInstance();

            planeSound = blindfoldContent.Load<SoundEffect>("plane");
            planeSoundInstance = planeSound.CreateInstance();
            //INTERACTION SUCCESS
            interactionSuccessSound = blindfoldContent.Load<SoundEffect>("interaction-ding");
            interactionSuccessSoundInstance = interactionSuccessSound.CreateInstance();
            //INTERACTION INSUCCESS
            interactionFailureSound = blindfoldContent.Load<SoundEffect>("interaction-dong");
            interactionFailureSoundInstance = interactionFailureSound.CreateInstance();
            interactionFailureSoundInstance.Volume = 1;
            //KEYS FOUND
            keysSound = blindfoldContent.Load<SoundEffect>("keys-search");
            keysSoundInstance = keysSound.CreateInstance();
            //CHAIN
            chainSound = blindfoldContent.Load<SoundEffect>("metal-keys-lock_unlock");
            chainSoundInstance = chainSound.CreateInstance();
            //ACHIEVEMENT
            achievementSound = blindfoldContent.Load<SoundEffect>("achievement");
            achievementSoundInstance = achievementSound.CreateInstance();
            //DOG HAPPY
            dogHappySound = blindfoldContent.Load<SoundEffect>("dog-happy");
            dogHappySoundInstance = dogHappySound.CreateInstance();
            //DOG WALKING
            dogWalkingSound = blindfoldContent.Load<SoundEffect>("dog-panting");
            dogWalkingSoundInstance = dogWalkingSound.CreateInstance();
            dogWalkingSoundInstance.Volume = 0.6f;
            //KEYS GROUND
            keysGround = blindfoldContent.Load<SoundEffect>("keys-ground");
            keysGroundInstance = keysGround.CreateInstance();
            //KEYS HIT
            keysCatch = blindfoldContent.Load<SoundEffect>("keys-jangling");
            keysCatchInstance = keysCatch.CreateInstance();

            // The ambiance starts here; PlayIntro then plays the intro in its place and starts the
            // ambiance again once the intro ends.
            PlayMusic(ambiance1, true, 2);

            final = blindfoldContent.Load<SoundEffect>("GRANDFINALE");
            finalInstance = final.CreateInstance();
        }

        /// <summary>
        /// Walls of the house in the bottom right corner of the play area, at horizWallLine 512 and
        /// vertWallLine 808.
        /// </summary>
        private void loadHouse()
        {
            horizWallLine = (screenHeight - 200) - 8;
            vertWallLine = (screenWidth - 200) + 8;

            for (int i = 1; i <= 6; i++)
            {
                // The top wall gets bricks only for i = 1 and i = 6, at X = 1000 - w and 1000 -
                // 6w, leaving the four places between them open.
                if (i < 2 || i > 5)
                {
                    horizBrick = new Sprite();
                    horizBrick.LoadContent(blindfoldContent, "brick-horiz");
                    horizBrick.Position = new Vector2(screenWidth - (horizBrick.getWidth() * i), horizWallLine);
                    house.Add(horizBrick);
                }
            }

            for (int i = 1; i <= 6; i++)
            {
                vertBrick = new Sprite();
                vertBrick.LoadContent(blindfoldContent, "brick-vert");
                // The left wall gets six bricks at X 808, stacked up from the bottom edge at Y =
                // 720 - h × i.
                vertBrick.Position = new Vector2(vertWallLine, screenHeight - (vertBrick.getHeight() * i));
                house.Add(vertBrick);
            }
        }

        /// <summary>
        /// Eight buildings in two columns, X 250 and X 550, at Y 200 to 350 in steps of 50;
        /// UpdateCollision blocks the player from each.
        /// </summary>
        private void loadBuildings()
        {
            //Buildings
            building1 = new Sprite();
            building1.LoadContent(blindfoldContent, "predio01");
            building1.Position = new Vector2(250, 200);
            buildings.Add(building1);

            building2 = new Sprite();
            building2.LoadContent(blindfoldContent, "predio01");
            building2.Position = new Vector2(250, 250);
            buildings.Add(building2);

            building3 = new Sprite();
            building3.LoadContent(blindfoldContent, "predio01");
            building3.Position = new Vector2(250, 300);
            buildings.Add(building3);

            building4 = new Sprite();
            building4.LoadContent(blindfoldContent, "predio01");
            building4.Position = new Vector2(250, 350);
            buildings.Add(building4);

            building5 = new Sprite();
            building5.LoadContent(blindfoldContent, "predio01");
            building5.Position = new Vector2(550, 200);
            buildings.Add(building5);

            building6 = new Sprite();
            building6.LoadContent(blindfoldContent, "predio01");
            building6.Position = new Vector2(550, 250);
            buildings.Add(building6);

            building7 = new Sprite();
            building7.LoadContent(blindfoldContent, "predio01");
            building7.Position = new Vector2(550, 300);
            buildings.Add(building7);

            building8 = new Sprite();
            building8.LoadContent(blindfoldContent, "predio01");
            building8.Position = new Vector2(550, 350);
            buildings.Add(building8);
        }
     
        /// <summary>
        /// The door's sound sits midway between the left wall and the right edge: X = 1000 - (1000
        /// - 808) / 2 = 904, Y = 512 + 5 = 517.
        /// </summary>
        private void loadHouseSounds()
        {
            //CASA
            doorSqueak = new Sonido(
                new Vector3(screenWidth - ((screenWidth - vertWallLine) / 2), 0f, horizWallLine + 5),
                new Vector3(player.Position.X, 0f, player.Position.Y),
                soundBank, "squeakydoor", true);

            tvSoundChannel0 = new Sonido(new Vector3(tvPos.X, 0f, tvPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "SilenthillStatic", true);            
            tvSoundChannel1 = new Sonido(new Vector3(tvPos.X, 0f, tvPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "tv_channel1", true);
            // Both channels share tvPos; channel 1 is paused at once, so tvInteraction can swap
            // between the two by pausing one and resuming the other.
            tvSoundChannel1.getCue().Pause();

            tvSoundTexture = new Sprite();
            tvSoundTexture.LoadContent(blindfoldContent, "tv");
            tvSoundTexture.Position.X = tvSoundChannel0.getEmitterPos().X;
            tvSoundTexture.Position.Y = tvSoundChannel0.getEmitterPos().Z;

            tvCircle = new Sprite();
            tvCircleTexture = CreateCircle(tvInteractionDistance);
            tvCircle.LoadContent(blindfoldContent, tvCircleTexture);
            tvCircle.Position.X = tvSoundChannel0.getEmitterPos().X;
            tvCircle.Position.Y = tvSoundChannel0.getEmitterPos().Z;
            
            doorSoundTexture = new Sprite();
            doorSoundTexture.LoadContent(blindfoldContent, "door");
            doorSoundTexture.Position.X = doorSqueak.getEmitterPos().X;
            doorSoundTexture.Position.Y = doorSqueak.getEmitterPos().Z;
            
            //GLASS
            glassPosition = new Vector2(glassPos.X, glassPos.Y);
            // The break is tested against glassPosition, a copy of glassPos, in
            // playerInsideHouseInteraction.
            glassBreak = new Sonido(new Vector3(glassPos.X, 0f, glassPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "glass-break", false);
            glassSoundTexture = new Sprite();
            glassSoundTexture.LoadContent(blindfoldContent, "glass");
            glassSoundTexture.Position.X = glassBreak.getEmitterPos().X;
            glassSoundTexture.Position.Y = glassBreak.getEmitterPos().Z;

            glassCircle = new Sprite();
            glassCircleTexture = CreateCircle(glassInteractionDistance);
            glassCircle.LoadContent(blindfoldContent, glassCircleTexture);
            glassCircle.Position.X = glassBreak.getEmitterPos().X;
            glassCircle.Position.Y = glassBreak.getEmitterPos().Z;
        }

        /// <summary>
        /// The lonely song and the static share radioPos; radioInteraction pauses the song and
        /// plays clips over the static. The 13 clips are loaded at half volume and added to
        /// radioSounds in dial order.
        /// </summary>
        private void loadRadioSounds()
        {
            //RADIO DA RECEPCAO
            radioLonely = new Sonido(new Vector3(radioPos.X, 0f, radioPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "lonely_1", true);
            staticSound = new Sonido(new Vector3(radioPos.X, 0f, radioPos.Y), new Vector3(player.Position.X, 0f, player.Position.Y), soundBank, "static", true);

            radioSoundTexture = new Sprite();
            radioSoundTexture.LoadContent(blindfoldContent, "radio");
            radioSoundTexture.Position.X = radioLonely.getEmitterPos().X;
            radioSoundTexture.Position.Y = radioLonely.getEmitterPos().Z;

            radioCircle = new Sprite();
            radioCircleTexture = CreateCircle(radioInteractionDistance);
            radioCircle.LoadContent(blindfoldContent, radioCircleTexture);
            radioCircle.Position.X = radioLonely.getEmitterPos().X;
            radioCircle.Position.Y = radioLonely.getEmitterPos().Z;

            radio01Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/fm-flip-2");
            radio01SoundInstance = radio01Sound.CreateInstance();
            radio01SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio01SoundInstance);

            radio02Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/RadioTransmission2");
            radio02SoundInstance = radio02Sound.CreateInstance();
            radio02SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio02SoundInstance);

            radio03Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/fm-flip-4");
            radio03SoundInstance = radio03Sound.CreateInstance();
            radio03SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio03SoundInstance);

            radio04Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/attention");
            radio04SoundInstance = radio04Sound.CreateInstance();
            radio04SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio04SoundInstance);

            radio05Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/static2-1");
            radio05SoundInstance = radio05Sound.CreateInstance();
            radio05SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio05SoundInstance);

            radio06Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/static2-2");
            radio06SoundInstance = radio06Sound.CreateInstance();
            radio06SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio06SoundInstance);

            radio07Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/static2-3");
            radio07SoundInstance = radio07Sound.CreateInstance();
            radio07SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio07SoundInstance);

            radio08Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/QuarantineMessage");
            radio08SoundInstance = radio08Sound.CreateInstance();
            radio08SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio08SoundInstance);

            radio09Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/static2-5");
            radio09SoundInstance = radio09Sound.CreateInstance();
            radio09SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio09SoundInstance);

            radio10Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/fm-flip2-1");
            radio10SoundInstance = radio10Sound.CreateInstance();
            radio10SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio10SoundInstance);

            radio11Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/fm-flip-5");
            radio11SoundInstance = radio11Sound.CreateInstance();
            radio11SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio11SoundInstance);

            radio12Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/static2-4");
            radio12SoundInstance = radio12Sound.CreateInstance();
            radio12SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio12SoundInstance);

            radio13Sound = blindfoldContent.Load<SoundEffect>(@"RadioSounds/fm-flip-3");
            radio13SoundInstance = radio13Sound.CreateInstance();
            radio13SoundInstance.Volume = 0.5f;
            radioSounds.Add(radio13SoundInstance);
        }

        /// <summary>
        /// Sets the volume, starts the song and sets repeat; any exception from MediaPlayer is
        /// caught, and the music then does not play.
        /// </summary>
        private void PlayMusic(Song song, bool loop, int volume)
        {
            // Due to the way the MediaPlayer plays music,
            // we have to catch the exception. Music will play when the game is not tethered
            try
            {
                // Play the music
                MediaPlayer.Volume = volume;
                MediaPlayer.Play(song);
                MediaPlayer.IsRepeating = loop;
            }
            catch { }
        }

        private void PlayIntro(Song song)
        {
            // Due to the way the MediaPlayer plays music,
            // we have to catch the exception. Music will play when the game is not tethered
            try
            {
                // Play the music
                MediaPlayer.Volume = 2;
                MediaPlayer.Play(song);
                MediaPlayer.IsRepeating = false;
                // The empty loop holds the caller until the intro stops playing, so LoadContent
                // does not return during it.
                while (MediaPlayer.State == MediaState.Playing) { }
                introFinished = true;
                PlayMusic(ambiance1, true, 2);
            }
            catch { }
        }

        /// <summary>
        /// Within 40 px of keysPos the ding plays once per approach, walking with Up or Down plays
        /// the keys-on-the-ground sound if stopped, and Space picks the keys up.
        /// </summary>
        private void keysInteraction() {
            KeyboardState currentState = Keyboard.GetState();
            //KEYS
            if (keysCatched == false)
            {
                if (getKeysDistance() < keysInteractionDistance)
                {
                    if (keysInteractionPlay == true)
                    {
                        keysInteractionPlay = false;
                        interactionSuccessSoundInstance.Play();
                    }

                    if (currentState.IsKeyDown(Keys.Down) == true || currentState.IsKeyDown(Keys.Up) == true)
                    {
                        if (keysGroundInstance.State == SoundState.Stopped)
                        {
                            keysGroundInstance.Volume = 1;
                            keysGroundInstance.Play();
                        }
                    }

                    // Holding Space is enough, with no edge check; once keysCatched is set this
                    // method does nothing more.
                    if (currentState.IsKeyDown(Keys.Space))
                    {
                        keysCatchInstance.Play();
                        // The loop holds the update until the jangle stops, so the achievement
                        // follows it.
                        while (keysCatchInstance.State == SoundState.Playing) { }
                        achievementSoundInstance.Volume = 0.6f;
                        achievementSoundInstance.Play();
                        keysCatched = true;
                    }
                }
                else
                {
                    keysInteractionPlay = true;
                }
            }
        }

        /// <summary>
        /// Frees the dog when Space is held within 100 px and the keys are held: the keys sound
        /// plays through, then the chain, the dog's cue stops at once, and the achievement and
        /// happy bark play, the update waiting for the bark, before dogFree is set. Without the
        /// keys, Space plays the failure sound.
        /// </summary>
        private void dogSceneInteraction() {
            KeyboardState currentState = Keyboard.GetState();
            //KEYS + DOG   
            if (dogFree == false)
            {
                if (getDogDistance() < dogInteractionDistance)
                {
                    if (dogInteractionPlay == true)
                    {
                        dogInteractionPlay = false;
                        interactionSuccessSoundInstance.Play();
                    }

                    if (currentState.IsKeyDown(Keys.Space))
                    {
                        if (keysCatched == true)
                        {
                            keysSoundInstance.Volume = 1;
                            keysSoundInstance.Play();
                            while (keysSoundInstance.State == SoundState.Playing) { }

                            chainSoundInstance.Volume = 0.6f;
                            chainSoundInstance.Play();
                            dogGanir.getCue().Stop(AudioStopOptions.Immediate);

                            achievementSoundInstance.Volume = 0.6f;
                            achievementSoundInstance.Play();

                            dogHappySoundInstance.Play();
                            while (dogHappySoundInstance.State == SoundState.Playing) { }

                            dogFree = true;
                        }
                        else
                        {
                            interactionFailureSoundInstance.Play();
                        }
                    }
                }
                else
                    dogInteractionPlay = true;
            }
        }

        /// <summary>
        /// True when (dx / width)² + (dy / height)² &lt; 1, strictly inside. Example: (915, 600)
        /// against (900, 600) with both sizes 30 gives 0.25, inside; a point exactly on the edge
        /// gives 1, outside.
        /// </summary>
        public bool pointInsideEllipse(Vector2 pointToCheck, Vector2 ellipsePos, float ellipseHeight, float ellipseWidth)
        {
            float xTerm = (float)(Math.Pow(pointToCheck.X - ellipsePos.X, 2) / Math.Pow(ellipseWidth, 2));
            float yTerm = (float)(Math.Pow(pointToCheck.Y - ellipsePos.Y, 2) / Math.Pow(ellipseHeight, 2));
            float sum = xTerm + yTerm;
            
            if (sum < 1)
                return true;
            return false;
        }

        /// <summary>
        /// Runs the fight with the man in rings around his emitter: from 100 to 200 px a dog growl
        /// when the dog is free, from 100 to 150 a one-off breath, and under 100 the fight. The
        /// player has 10 seconds to hold Space for 100 counted updates; winning sets crazyDefeated,
        /// losing pauses play and asks for a respawn.
        /// </summary>
        private void fightInteraction(GameTime gameTime) {
            KeyboardState currentState = Keyboard.GetState();
      
                    if (crazyDefeated == false)
                    {
                        if (dogFree == true)
                        {
                            // With the dog free the two dog sounds swap by ring, the growl between
                            // 100 and 200 px and the angry bark within 100, each paused when the
                            // other starts so it can be resumed. Exactly 100 px falls in neither.
                            if (getLaughDistance() > crazyLaughInteractionDistance && getLaughDistance() < 200)
                            {
                                if (dogWalkingSoundInstance.State == SoundState.Playing)
                                {
                                    dogWalkingSoundInstance.Pause();
                                }

                                if (dogRosnarSoundInstance.State == SoundState.Stopped)
                                {
                                    dogRosnarSoundInstance.Play();
                                }

                                if (dogRosnarSoundInstance.State == SoundState.Paused)
                                {
                                    dogRosnarSoundInstance.Resume();
                                }

                                if (dogAngrySoundInstance.State == SoundState.Playing)
                                {
                                    dogAngrySoundInstance.Pause();
                                }
                            }
                            else if (getLaughDistance() < crazyLaughInteractionDistance)
                            {
                                if (dogRosnarSoundInstance.State == SoundState.Playing)
                                {
                                    dogRosnarSoundInstance.Pause();
                                }

                                if (dogAngrySoundInstance.State == SoundState.Stopped)
                                {
                                    dogAngrySoundInstance.Play();
                                }

                                if (dogAngrySoundInstance.State == SoundState.Paused)
                                {
                                    dogAngrySoundInstance.Resume();
                                }
                            }
                        }

                        // The death breath plays once per approach, in the 100 to 150 px ring.
                        // breathOD is set again when the player is 150 px or more away.
                        if (getLaughDistance() > crazyLaughInteractionDistance && getLaughDistance() < 150)
                        {
                            if (breathOD == true)
                            {
                                breathOD = false;
                                if (breathOfDeathInstance.State == SoundState.Stopped)
                                {
                                    breathOfDeathInstance.Play();
                                }
                            }
                        }

                        // Within range the footsteps and running sound are stopped on each update.
                        if (getLaughDistance() < crazyLaughInteractionDistance)
                        {
                            if (stepsSoundInstance.State == SoundState.Playing)
                            {
                                stepsSoundInstance.Stop();
                            }

                            if (runningSoundInstance.State == SoundState.Playing)
                            {
                                runningSoundInstance.Stop();
                            }

                            if (fightInteractionPlay == true)
                            {
                                // Raised once per attempt, on the first update inside the range,
                                // together with the ding.
                                laugh.getCue().SetVariable("Volume", 1.5f);
                                fightInteractionPlay = false;
                                interactionSuccessSoundInstance.Play();
                            }

                            // The fight timer counts whole seconds inside the range the same way
                            // as the car timer; the attempt lasts while it is below 10.
                            elapsedFight += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            elapsedCounterFight += (int)elapsedFight;

                            if (elapsedFight >= 1)
                                elapsedFight = 0;

                            Console.WriteLine(elapsedCounterFight);
                            if (elapsedCounterFight < 10)
                            {
                                if (beatingPlay == true)
                                {
                                    beatingPlay = false;
                                    fightSoundInstance.Play();
                                }

                                // Every update with Space held counts a hit, not every press, so
                                // winning needs Space held for 100 updates within the 10 seconds.
                                if (currentState.IsKeyDown(Keys.Space))
                                {
                                    hits++;
                                    //Play Hit sound
                                    random = GetRandomNumber(0, 3);
                                    if (punches[Convert.ToInt32(random)].State == SoundState.Stopped)
                                    {
                                        punches[Convert.ToInt32(random)].Play();
                                    }

                                    // The 100th hit ends the fight: the fight sound and laugh
                                    // stop, the achievement plays, and with the dog free its angry
                                    // sounds pause and its walking sound comes back.
                                    if (hits >= 100)
                                    {
                                        crazyDefeated = true;
                                        fightSoundInstance.Stop();

                                        laugh.getCue().Stop(AudioStopOptions.Immediate);
                                        achievementSound.Play();
                                        if (dogFree == true)
                                        {

                                            if (dogAngrySoundInstance.State == SoundState.Playing)
                                            {
                                                dogAngrySoundInstance.Pause();
                                            }

                                            if (dogWalkingSoundInstance.State == SoundState.Paused)
                                            {
                                                dogWalkingSoundInstance.Resume();

                                            }

                                            if (dogWalkingSoundInstance.State == SoundState.Stopped)
                                            {
                                                dogWalkingSoundInstance.Play();
                                            }

                                            if (dogRosnarSoundInstance.State == SoundState.Playing)
                                            {
                                                dogRosnarSoundInstance.Pause();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Time is up: the fight sound stops and the fight timer resets,
                                // and the defeat steps below run once per visit.
                                fightSoundInstance.Stop();
                                elapsedFight = 0.0f;
                                elapsedCounterFight = 0;

                                if (crazyDefeated == false)
                                {
                                    if (fightInteractionDefeat == true)
                                    {
                                        fightInteractionDefeat = false;
                                        arghSoundInstance.Play();
                                        // On defeat, play is paused (paused), the player is marked
                                        // to go back to the respawn point (respawnPending), and the
                                        // music is paused. fightInteractionDefeat makes this happen
                                        // only once until the player leaves the range.
                                        paused = true;
                                        respawnPending = true;
                                        MediaPlayer.Pause();

                                        if (dogFree == true)
                                        {

                                            if (dogAngrySoundInstance.State == SoundState.Playing)
                                            {
                                                dogAngrySoundInstance.Pause();
                                            }

                                            if (dogWalkingSoundInstance.State == SoundState.Paused)
                                            {
                                                dogWalkingSoundInstance.Resume();

                                            }

                                            if (dogWalkingSoundInstance.State == SoundState.Stopped)
                                            {
                                                dogWalkingSoundInstance.Play();
                                            }

                                            if (dogRosnarSoundInstance.State == SoundState.Playing)
                                            {
                                                dogRosnarSoundInstance.Pause();
                                            }
                                        }

                                        if (stepsSoundInstance.State == SoundState.Playing)
                                        {
                                            stepsSoundInstance.Stop();
                                        }

                                        if (runningSoundInstance.State == SoundState.Playing)
                                        {
                                            runningSoundInstance.Stop();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Leaving the 100 px range resets every one-shot flag but the breath's,
                            // and the hit count, so the next approach starts the fight over.
                            if (getLaughDistance() >= 150)
                                breathOD = true;
                            beatingPlay = true;
                            fightInteractionPlay = true;
                            fightInteractionPlay2 = true;
                            fightInteractionDefeat = true;
                            hits = 0;
                        }
            } 
        }

        /// <summary>
        /// Within 100 px of the radio, holding Space pauses the lonely song and plays the clip at
        /// radioPosition; letting Space go, told from oldInteractionState, stops that clip, resumes
        /// the static if paused and moves radioPosition on.
        /// </summary>
        private void radioInteraction() {
            KeyboardState currentState = Keyboard.GetState();
            SoundEffectInstance currentRadio;
            //RADIO
            if (getRadioDistance() < radioInteractionDistance)
            {
                if (radioInteractionPlay == true)
                {
                    radioInteractionPlay = false;
                    interactionSuccessSoundInstance.Play();
                }

                if (currentState.IsKeyDown(Keys.Space))
                {
                    if (radioLonely.getCue().IsPlaying)
                    {
                        radioLonely.getCue().Pause();
                        if (staticSound.getCue().IsPaused)
                            staticSound.getCue().Resume();
                    }

                    // The same clip is played on every update Space is held, until Space is let
                    // go.
                    currentRadio = radioSounds.ElementAt(radioPosition);
                    currentRadio.Play();
                    // If the clip still reports stopped right after Play, the static cue is
                    // resumed.
                    if (currentRadio.State == SoundState.Stopped)
                        staticSound.getCue().Resume();
                }
                else if (oldInteractionState.IsKeyDown(Keys.Space))
                {
                    // Letting Space go stops the clip and moves the dial on to the next one.
                    currentRadio = radioSounds.ElementAt(radioPosition);
                    if (currentRadio.State == SoundState.Playing)
                        currentRadio.Stop();
                    if (staticSound.getCue().IsPaused)
                        staticSound.getCue().Resume();

                    // Example: at index 12 the increment gives 13, past Count - 1 = 12, so the
                    // dial goes back to 0.
                    radioPosition++;
                    if (radioPosition > radioSounds.Count() - 1)
                    {
                        radioPosition = 0;
                    }
                }

                oldState = currentState;
            }
            else
                radioInteractionPlay = true;
        }

        /// <summary>
        /// Within 100 px, holding Space picks up the baby once: the happy cue plays, the crying
        /// pauses, the music box stops at once if playing, the achievement plays and the
        /// baby-with-player cue starts.
        /// </summary>
        private void babyInteraction() {
            KeyboardState currentState = Keyboard.GetState();
            //BABY
            if (playerHasBaby == false)
            {
                if (getBabyDistance() < babyInteractionDistance)
                {
                    if (babyInteractionPlay == true)
                    {
                        babyInteractionPlay = false;
                        interactionSuccessSoundInstance.Play();
                    }

                    if (currentState.IsKeyDown(Keys.Space))
                    {
                        playerHasBaby = true;
                        babyHappy.getCue().Play();
                        babyCry.getCue().Pause();
                        Console.WriteLine("BABY");
                        if (babyMusicBox.getCue().IsPlaying)
                        {
                            babyMusicBox.getCue().Stop(AudioStopOptions.Immediate);
                        }
                        achievementSoundInstance.Volume = 0.6f;
                        achievementSoundInstance.Play();
                        babyWithPlayer.getCue().Play();
                    }
                }
                else
                    babyInteractionPlay = true;
            }
        }

        /// <summary>
        /// On each approach within 100 px the ding plays once. Holding Space with the baby hands it
        /// over: the sad loop and the baby-with-player cue pause, the happy sound and achievement
        /// play and motherHasbaby is set; without the baby, Space plays the failure sound.
        /// </summary>
        private void motherInteraction() {
            KeyboardState currentState = Keyboard.GetState();
      
                    //MAE
                    if (motherHasbaby == false)
                    {
                        if (getMotherDistance() < motherInteractionDistance)
                        {
                            if (motherInteractionPlay == true)
                            {                             
                                motherInteractionPlay = false;
                                interactionSuccessSoundInstance.Play();

                                if (playerHasBaby == false && motherSadTalkingPlayed == false)
                                {
                                    motherSad.getCue().Pause();             // pause to tell the story from the beginning
                                    motherSadTalk.getCue().Play();          // play story soundbite from the mother
                                    motherSadTalkingPlayed = true;          // do not run this code after this
                                }
                                else {
                                    // On later approaches the sad loop resumes only once the story
                                    // has stopped, so the two do not overlap.
                                    if (motherSad.getCue().IsPaused && motherSadTalk.getCue().IsStopped)
                                        motherSad.getCue().Resume(); // resume the "sad" state
                                }
                            }

                            if (currentState.IsKeyDown(Keys.Space))
                            {
                                if (playerHasBaby == true)
                                {
                                    motherSad.getCue().Pause();
                                    motherHappySoundInstance.Play();
                                    babyWithPlayer.getCue().Pause();
                                    achievementSoundInstance.Volume = 0.6f;
                                    achievementSoundInstance.Play();
                                    motherHasbaby = true;
                                }
                                else
                                {
                                    interactionFailureSoundInstance.Play();
                                }
                            }
                        }
                        else {
                            motherInteractionPlay = true;
                        }
                            
                    }
        }

        /// <summary>
        /// Within 50 px the ding plays once per approach, and each press of Space, told by
        /// comparing with oldInteractionState, swaps the channel that plays.
        /// </summary>
        private void tvInteraction() {
            KeyboardState currentState = Keyboard.GetState();
            //TV
            if (getTvDistance() < tvInteractionDistance)
            {
                if (playHint == true)
                {
                    interactionSuccessSoundInstance.Play();
                    playHint = false;
                }

                if (currentState.IsKeyDown(Keys.Space) && oldInteractionState.IsKeyUp(Keys.Space))
                {
                    Console.WriteLine("=== SPACE HIT");
                    // newsOn tracks which channel is playing. Each press of Space toggles between
                    // the two cues. The cues are paused rather than stopped, so both keep their
                    // place.
                    if (newsOn == false)
                    {
                        // If channel 0 is not playing, newsOn still becomes true with no swap; the
                        // next press then swaps back only if channel 0 is paused.
                        if (tvSoundChannel0.getCue().IsPlaying)
                        {
                            Console.WriteLine("-- STATIC");
                            tvSoundChannel0.getCue().Pause();
                            tvSoundChannel1.getCue().Resume();
                        }
                        newsOn = true;
                    }
                    else
                    {
                        if (tvSoundChannel0.getCue().IsPaused)
                        {
                            Console.WriteLine("-- NEWS");
                            tvSoundChannel1.getCue().Pause();
                            tvSoundChannel0.getCue().Resume();
                            newsOn = false;
                        }
                    }
                }
            }
            else
                playHint = true;
        }

        /// <summary>
        /// Sets the house and road flags on each update of play and breaks the glass the first time
        /// the player comes within 30 px of it. Inside, the music bed is muted and rain and plane
        /// are turned down; outside they are set back up.
        /// </summary>
        private void playerInsideHouseInteraction() {
            // Both sizes are glassInteractionDistance, so the ellipse is a circle of radius 30
            // around glassPosition.
            if (pointInsideEllipse(player.Position, glassPosition, glassInteractionDistance, glassInteractionDistance) && glassBroken == false)
            {
                glassBroken = true;
                glassBreak.getCue().Play();
            }

            if (playerIsInsideHouse() == true)
            {
                isInside = true;
                silenceAmbienceSounds(true);
                rainSoundInstance.Volume = 0.5f;
                planeSoundInstance.Volume = 0.08f;
            }
            else
            {
                isInside = false;
                silenceAmbienceSounds(false);
                rainSoundInstance.Volume = 1;
                planeSoundInstance.Volume = 0.2f;
            }

            if (playerIsOnRoad() == true)
                isRoad = true;
            else
                isRoad = false;
        }

        /// <summary>
        /// true mutes the music bed; false sets it back up, ending at 2, the last of the three
        /// values set.
        /// </summary>
        private void silenceAmbienceSounds(bool on)
        {
            if (on == true)
            {
                MediaPlayer.Volume = 0;
            }
            else
            {
                MediaPlayer.Volume = 0;
                MediaPlayer.Volume = 1;
                MediaPlayer.Volume = 2;
            }
        }

        /// <summary>
        /// Inside means right of the left wall, X &gt; 808, and below the top wall's bricks, Y &gt;
        /// 512 + brick height; the right and bottom need no test since the play area ends there.
        /// </summary>
        private bool playerIsInsideHouse()
        {
            if ((player.Position.X > vertWallLine) && (player.Position.Y > (horizWallLine + horizBrick.getHeight())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// On the road means inside either gray band drawn by DrawScenery: X strictly between 400
        /// and 480, or Y strictly between 100 and 180.
        /// </summary>
        private bool playerIsOnRoad()
        {
            if ((player.Position.X > 400 && player.Position.X < 480) || (player.Position.Y > 100 && player.Position.Y < 180))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each distance helper measures in the screen plane from the player's position to a
        /// sound's emitter, reading the emitter's Z as screen Y; getKeysDistance reads keysPos
        /// directly.
        /// </summary>
        private float getCarDistance()
        {
            Vector2 carPoint = new Vector2(carSound.getEmitterPos().X, carSound.getEmitterPos().Z);
            return Vector2.Distance(player.Position, carPoint);
        }

        private float getLaughDistance()
        {
            Vector2 laughPoint = new Vector2(laugh.getEmitterPos().X, laugh.getEmitterPos().Z);
            return Vector2.Distance(player.Position, laughPoint);
        }

        private float getDogDistance()
        {
            Vector2 dogPoint = new Vector2(dogGanir.getEmitterPos().X, dogGanir.getEmitterPos().Z);
            return Vector2.Distance(player.Position, dogPoint);
        }

        private float getKeysDistance()
        {
            Vector2 keysPoint = new Vector2(keysPos.X, keysPos.Y);
            return Vector2.Distance(player.Position, keysPoint);
        }

        private float getRadioDistance()
        {
            Vector2 radioPoint = new Vector2(radioLonely.getEmitterPos().X, radioLonely.getEmitterPos().Z);
            return Vector2.Distance(player.Position, radioPoint);
        }

        private float getTvDistance()
        {
            Vector2 tvPoint = new Vector2(tvSoundChannel0.getEmitterPos().X, tvSoundChannel0.getEmitterPos().Z);
            return Vector2.Distance(player.Position, tvPoint);
        }

        private float getBabyDistance()
        {
            Vector2 babyPoint = new Vector2(babyCry.getEmitterPos().X, babyCry.getEmitterPos().Z);
            return Vector2.Distance(player.Position, babyPoint);
        }

        private float getMotherDistance()
        {
            Vector2 motherPoint = new Vector2(motherSad.getEmitterPos().X, motherSad.getEmitterPos().Z);
            return Vector2.Distance(player.Position, motherPoint);
        }

        private void SwitchAmbiance(Song song)
        {
            // Due to the way the MediaPlayer plays music,
            // we have to catch the exception. Music will play when the game is not tethered
            try
            {
                //Stop the currently playing song
                MediaPlayer.Volume = 2;
                MediaPlayer.Volume = 1;
                MediaPlayer.Volume = 0;
                MediaPlayer.Stop();


                //Play the new song
                MediaPlayer.Play(song);
                MediaPlayer.Volume = 0;
                MediaPlayer.Volume = 1;
                MediaPlayer.Volume = 2;

                //Set the IsRepeating to TRUE so the song would repeat
                //after the last song in the album has finished playing.

                //This can only be set if the user is not playing music using
                //the Media hub.
                MediaPlayer.IsRepeating = true;
            }
            catch { }
        }

        /// <summary>
        /// Puts the listener of each positional sound here at the player's position and turns it to
        /// the player's heading. The car's sound is moved in Update instead.
        /// </summary>
        protected void Update3D()
        {
            laugh.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            laugh.setDirection(getPlayerDirection(angle));
            
            radioLonely.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            radioLonely.setDirection(getPlayerDirection(angle));

            dogGanir.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            dogGanir.setDirection(getPlayerDirection(angle));
            
            staticSound.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            staticSound.setDirection(getPlayerDirection(angle));

            tvSoundChannel0.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            tvSoundChannel0.setDirection(getPlayerDirection(angle));
            
            tvSoundChannel1.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            tvSoundChannel1.setDirection(getPlayerDirection(angle));
            
            doorSqueak.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            doorSqueak.setDirection(getPlayerDirection(angle));
            
            glassBreak.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            glassBreak.setDirection(getPlayerDirection(angle));

            babyCry.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            babyCry.setDirection(getPlayerDirection(angle));

            babyMusicBox.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            babyMusicBox.setDirection(getPlayerDirection(angle));

            motherSad.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            motherSad.setDirection(getPlayerDirection(angle));

            motherSadTalk.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            motherSadTalk.setDirection(getPlayerDirection(angle));

            fountain.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            fountain.setDirection(getPlayerDirection(angle));
            
            church.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            church.setDirection(getPlayerDirection(angle));
            
            birds.setListenerPos(new Vector3(player.Position.X, 0f, player.Position.Y));
            birds.setDirection(getPlayerDirection(angle));
        }

        //Calculates the direction in wich the player is going
        private Vector2 getPlayerDirection(float angle)
        {
            // Turning (1, 0) about Z by angle gives (cos angle, sin angle), the direction
            // UpdateInput moves along. Example: angle π/2 gives (0, 1), down the screen.
            Vector2 initial = new Vector2(1,0);
            Matrix rotation = Matrix.CreateRotationZ(angle);
            Vector2 ret = Vector2.Transform(initial, rotation);

            return ret;
        }

        /// <summary>
        /// Tests a box a quarter of the player sprite's width and height, with its bottom-right
        /// corner at position, against each building and wall box, returning true at the first
        /// overlap. Example: a 40 by 40 sprite at position (300, 210) gives a box from (290, 200)
        /// to (300, 210).
        /// </summary>
        private bool UpdateCollision(Vector2 position)
        {
            // The box is made at the current position and then moved to the candidate, so only the
            // candidate point counts.
            Rectangle rectPlayerPointer = new Rectangle((int)player.Position.X - (player.getWidth() / 4), (int)player.Position.Y - (player.getHeight() / 4), player.getWidth() / 4, player.getHeight() / 4);
            float distance;
            rectPlayerPointer.X = (int)position.X - (player.getWidth() / 4);
            rectPlayerPointer.Y = (int)position.Y - (player.getHeight() / 4);

            for (int i = 0; i < buildings.Count; i++)
            {
                // Each building's box starts at its Position with its full width and height.
                Rectangle rectangle = new Rectangle((int)buildings[i].Position.X, (int)buildings[i].Position.Y, buildings[i].getWidth(), buildings[i].getHeight());
                if (rectPlayerPointer.Intersects(rectangle)) { return true; }

                distance = Vector2.Distance(player.Position, position);
            }

            for (int i = 0; i < house.Count; i++)
            {
                Rectangle rectangle = new Rectangle((int)house[i].Position.X, (int)house[i].Position.Y, house[i].getWidth(), house[i].getHeight());

                if (rectPlayerPointer.Intersects(rectangle)) { return true; }

                distance = Vector2.Distance(player.Position, position);
            }
            return false;
        }

        private void isNearBaby()
        {
            Rectangle rectPlayerPointer = new Rectangle((int)player.Position.X - (player.getWidth() / 4), (int)player.Position.Y - (player.getHeight() / 2), (player.getWidth() / 2), player.getHeight() / 4);

            Rectangle babyRect = new Rectangle(babyX - (babySoundTexture.getWidth()/2), babyY - (babySoundTexture.getHeight()/2), 20, 20);

            if (rectPlayerPointer.Intersects(babyRect))
            {
                Console.WriteLine("Is Near Baby!");
                nearBaby = true;
            }
            else
                nearBaby = false;
        }

        /// <summary>
        /// Stops every sound this screen plays, and the music bed: the cues end as authored, the
        /// instances at once. It walks them in the order that Pause and Resume follow.
        /// </summary>
        public void Shutdown() {
            motherSadTalk.getCue().Stop(AudioStopOptions.AsAuthored);
            motherHappySoundInstance.Stop();
            dogRosnarSoundInstance.Stop();
            MediaPlayer.Stop();
            gruntsInstance.Stop();
            breathOfDeathInstance.Stop();
            arghSoundInstance.Stop();
            fightSoundInstance.Stop();
            dogAngrySoundInstance.Stop();
            punchSound1Instance.Stop();
            punchSound2Instance.Stop();
            punchSound3Instance.Stop();
            punchSound4Instance.Stop();
            rainSoundInstance.Stop();
            planeSoundInstance.Stop();
            stepsSoundInstance.Stop();
            stepsIndoorSoundInstance.Stop();
            stepsRoadSoundInstance.Stop();
            runningSoundInstance.Stop();
            ouchSoundInstance.Stop();
            bumpSoundInstance.Stop();
            interactionSuccessSoundInstance.Stop();
            interactionFailureSoundInstance.Stop();
            keysSoundInstance.Stop();
            chainSoundInstance.Stop();
            achievementSoundInstance.Stop();
            dogHappySoundInstance.Stop();
            dogWalkingSoundInstance.Stop();
            keysGroundInstance.Stop();
            keysCatchInstance.Stop();
            radioLonely.getCue().Stop(AudioStopOptions.AsAuthored);
            dogGanir.getCue().Stop(AudioStopOptions.AsAuthored);
            carSound.getCue().Stop(AudioStopOptions.AsAuthored);
            staticSound.getCue().Stop(AudioStopOptions.AsAuthored);
            laugh.getCue().Stop(AudioStopOptions.AsAuthored);
            babyMusicBox.getCue().Stop(AudioStopOptions.AsAuthored);
            breaksSoundInstance.Stop();
            hitSoundInstance.Stop();
            playerHitSoundInstance.Stop();
            babyCry.getCue().Stop(AudioStopOptions.AsAuthored);
            babyHappy.getCue().Stop(AudioStopOptions.AsAuthored);
            babyWithPlayer.getCue().Stop(AudioStopOptions.AsAuthored);
            motherSad.getCue().Stop(AudioStopOptions.AsAuthored);
            tvSoundChannel0.getCue().Stop(AudioStopOptions.AsAuthored);
            tvSoundChannel1.getCue().Stop(AudioStopOptions.AsAuthored);
            doorSqueak.getCue().Stop(AudioStopOptions.AsAuthored);
            radio01SoundInstance.Stop();
            radio02SoundInstance.Stop();
            radio03SoundInstance.Stop();
            radio04SoundInstance.Stop();
            radio05SoundInstance.Stop();
            radio06SoundInstance.Stop();
            radio07SoundInstance.Stop();
            radio08SoundInstance.Stop();
            radio09SoundInstance.Stop();
            radio10SoundInstance.Stop();
            radio11SoundInstance.Stop();
            radio12SoundInstance.Stop();
            radio13SoundInstance.Stop();
            fountain.getCue().Stop(AudioStopOptions.AsAuthored);
            church.getCue().Stop(AudioStopOptions.AsAuthored);
            birds.getCue().Stop(AudioStopOptions.AsAuthored);
            finalInstance.Stop();
            glassBreak.getCue().Stop(AudioStopOptions.AsAuthored);
        }

        /// <summary>
        /// This pauses each playing sound in the same order Shutdown lists them, and notes it, so
        /// Resume picks up just these again.
        /// </summary>
        public void Pause() {
              pauseSound(motherSadTalk.getCue());
              pauseSound(motherHappySoundInstance);
              pauseSound(dogRosnarSoundInstance);
              MediaPlayer.Pause();
              pauseSound(gruntsInstance);
              pauseSound(breathOfDeathInstance);
              pauseSound(arghSoundInstance);
              pauseSound(fightSoundInstance);
              pauseSound(dogAngrySoundInstance);
              pauseSound(punchSound1Instance);
              pauseSound(punchSound2Instance);
              pauseSound(punchSound3Instance);
              pauseSound(punchSound4Instance);
              pauseSound(rainSoundInstance);
              pauseSound(planeSoundInstance);
              pauseSound(stepsSoundInstance);
              pauseSound(stepsIndoorSoundInstance);
              pauseSound(stepsRoadSoundInstance);
              pauseSound(runningSoundInstance);
              pauseSound(ouchSoundInstance);
              pauseSound(bumpSoundInstance);
              pauseSound(interactionSuccessSoundInstance);
              pauseSound(interactionFailureSoundInstance);
              pauseSound(keysSoundInstance);
              pauseSound(chainSoundInstance);
              pauseSound(achievementSoundInstance);
              pauseSound(dogHappySoundInstance);
              pauseSound(dogWalkingSoundInstance);
              pauseSound(keysGroundInstance);
              pauseSound(keysCatchInstance);
              pauseSound(radioLonely.getCue());
              pauseSound(dogGanir.getCue());
              pauseSound(carSound.getCue());
              pauseSound(staticSound.getCue());
              pauseSound(laugh.getCue());
              pauseSound(babyMusicBox.getCue());
              pauseSound(breaksSoundInstance);
              pauseSound(hitSoundInstance);
              pauseSound(playerHitSoundInstance);
              pauseSound(babyCry.getCue());
              pauseSound(babyHappy.getCue());
              pauseSound(babyWithPlayer.getCue());
              pauseSound(motherSad.getCue());
              pauseSound(tvSoundChannel0.getCue());
              pauseSound(tvSoundChannel1.getCue());
              pauseSound(doorSqueak.getCue());
              pauseSound(radio01SoundInstance);
              pauseSound(radio02SoundInstance);
              pauseSound(radio03SoundInstance);
              pauseSound(radio04SoundInstance);
              pauseSound(radio05SoundInstance);
              pauseSound(radio06SoundInstance);
              pauseSound(radio07SoundInstance);
              pauseSound(radio08SoundInstance);
              pauseSound(radio09SoundInstance);
              pauseSound(radio10SoundInstance);
              pauseSound(radio11SoundInstance);
              pauseSound(radio12SoundInstance);
              pauseSound(radio13SoundInstance);
              pauseSound(fountain.getCue());
              pauseSound(church.getCue());
              pauseSound(birds.getCue());
              pauseSound(finalInstance);
              pauseSound(glassBreak.getCue());
        }

        /// <summary>
        /// This is the mirror of Pause. It resumes the cues and instances that Pause paused together
        /// with the music bed, so what play itself holds paused or stopped stays so.
        /// </summary>
        public void Resume() {
            resumeSound(motherSadTalk.getCue());
            resumeSound(motherHappySoundInstance);
            resumeSound(dogRosnarSoundInstance);
            MediaPlayer.Resume();
            resumeSound(gruntsInstance);
            resumeSound(breathOfDeathInstance);
            resumeSound(arghSoundInstance);
            resumeSound(fightSoundInstance);
            resumeSound(dogAngrySoundInstance);
            resumeSound(punchSound1Instance);
            resumeSound(punchSound2Instance);
            resumeSound(punchSound3Instance);
            resumeSound(punchSound4Instance);
            resumeSound(rainSoundInstance);
            resumeSound(planeSoundInstance);
            resumeSound(stepsSoundInstance);
            resumeSound(stepsIndoorSoundInstance);
            resumeSound(stepsRoadSoundInstance);
            resumeSound(runningSoundInstance);
            resumeSound(ouchSoundInstance);
            resumeSound(bumpSoundInstance);
            resumeSound(interactionSuccessSoundInstance);
            resumeSound(interactionFailureSoundInstance);
            resumeSound(keysSoundInstance);
            resumeSound(chainSoundInstance);
            resumeSound(achievementSoundInstance);
            resumeSound(dogHappySoundInstance);
            resumeSound(dogWalkingSoundInstance);
            resumeSound(keysGroundInstance);
            resumeSound(keysCatchInstance);
            resumeSound(radioLonely.getCue());
            resumeSound(dogGanir.getCue());
            resumeSound(carSound.getCue());
            resumeSound(staticSound.getCue());
            resumeSound(laugh.getCue());
            resumeSound(babyMusicBox.getCue());
            resumeSound(breaksSoundInstance);
            resumeSound(hitSoundInstance);
            resumeSound(playerHitSoundInstance);
            resumeSound(babyCry.getCue());
            resumeSound(babyHappy.getCue());
            resumeSound(babyWithPlayer.getCue());
            resumeSound(motherSad.getCue());
            resumeSound(tvSoundChannel0.getCue());
            resumeSound(tvSoundChannel1.getCue());
            resumeSound(doorSqueak.getCue());
            resumeSound(radio01SoundInstance);
            resumeSound(radio02SoundInstance);
            resumeSound(radio03SoundInstance);
            resumeSound(radio04SoundInstance);
            resumeSound(radio05SoundInstance);
            resumeSound(radio06SoundInstance);
            resumeSound(radio07SoundInstance);
            resumeSound(radio08SoundInstance);
            resumeSound(radio09SoundInstance);
            resumeSound(radio10SoundInstance);
            resumeSound(radio11SoundInstance);
            resumeSound(radio12SoundInstance);
            resumeSound(radio13SoundInstance);
            resumeSound(fountain.getCue());
            resumeSound(church.getCue());
            resumeSound(birds.getCue());
            resumeSound(finalInstance);
            resumeSound(glassBreak.getCue());
        }

        /// <summary>
        /// A cue is paused and recorded only when it reports playing and not already paused, so a
        /// cue that play itself left paused is not recorded and stays paused through Resume.
        /// </summary>
        private void pauseSound(Cue cue)
        {
            if (cue.IsPlaying && !cue.IsPaused)
            {
                cue.Pause();
                pausedSounds.Add(cue);
            }
        }

        /// <summary>
        /// An instance is recorded only if it is playing. Calling Pause twice adds nothing the
        /// second time, since what the first call paused is no longer playing.
        /// </summary>
        private void pauseSound(SoundEffectInstance sound)
        {
            if (sound.State == SoundState.Playing)
            {
                sound.Pause();
                pausedSounds.Add(sound);
            }
        }

        // SoundEffectInstance.Resume would start a stopped sound, so only what Pause paused is
        // resumed.
        private void resumeSound(Cue cue)
        {
            // Remove returns true only for a recorded item and drops one entry of it, so each
            // recorded sound is resumed once and a second Resume does nothing.
            if (pausedSounds.Remove(cue))
                cue.Resume();
        }

        /// <summary>
        /// Same as for a cue: the instance is resumed only when Pause recorded it, so a stopped one
        /// stays stopped.
        /// </summary>
        private void resumeSound(SoundEffectInstance sound)
        {
            if (pausedSounds.Remove(sound))
                sound.Resume();
        }
    }
}
