using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Runs the real game on a thread of its own, the one thread that MonoGame's graphics accept.
    /// Test code runs inside the game loop, one queued step an update, after the screens.
    /// MonoGame's audio keeps static state that a second game in the same process trips over (its
    /// songs never end), so each test plays its game in a process of its own: this assembly run
    /// with the test's class and method.
    /// </summary>
    sealed class GameRunner : IDisposable
    {
        const string Child = "GAME_TEST_CHILD";

        /// <summary>
        /// Plays the calling test's body against a new game, in a child process of its own.
        /// </summary>
        public static void Play(Action<GameRunner> body)
        {
            MethodBase test = new StackFrame(1).GetMethod();
            if (Environment.GetEnvironmentVariable(Child) != null)
            {
                using (var game = new GameRunner())
                    body(game);
                return;
            }

            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(typeof(GameRunner).Assembly.Location);
            start.ArgumentList.Add(test.DeclaringType.FullName);
            start.ArgumentList.Add(test.Name);
            start.Environment[Child] = "1";
            using (Process process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                string error = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(300000), "the game did not end");
                Assert.True(process.ExitCode == 0, error + output.Result);
            }
        }

        /// <summary>The child process: runs one test method.</summary>
        static int Main(string[] args)
        {
            MethodInfo test = typeof(GameRunner).Assembly.GetType(args[0]).GetMethod(args[1]);
            try
            {
                test.Invoke(Activator.CreateInstance(test.DeclaringType), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        readonly ConcurrentQueue<Action> steps = new ConcurrentQueue<Action>();
        readonly ManualResetEventSlim ended = new ManualResetEventSlim();
        Exception failure;
        int total;

        public GameStateManagementGame Game { get; private set; }
        public GameplayScreen Screen { get; private set; }

        GameRunner()
        {
            new Thread(() =>
            {
                try
                {
                    Game = new GameStateManagementGame();
                    Game.Components.Add(new Hook(Game, this));
                    Game.Run();
                }
                catch (Exception e) { failure = e; }
                ended.Set();
            }) { IsBackground = true }.Start();
            Screen = Run(() => Screens().OfType<GameplayScreen>().Single());
            Wait(() => Get<bool>("introFinished"));
        }

        /// <summary>The colour at (10, 10) of the last frame drawn.</summary>
        public Color Pixel { get; private set; }

        class Hook : DrawableGameComponent
        {
            readonly GameRunner runner;
            readonly Color[] pixel = new Color[1];
            public Hook(Game game, GameRunner runner) : base(game) { this.runner = runner; DrawOrder = 1; }

            public override void Update(GameTime gameTime)
            {
                if (runner.steps.TryDequeue(out Action step))
                    step();
            }

            public override void Draw(GameTime gameTime)
            {
                GraphicsDevice.GetBackBufferData(new Rectangle(10, 10, 1, 1), pixel, 0, 1);
                runner.Pixel = pixel[0];
            }
        }

        /// <summary>Runs a step in each of the next updates, one after another, and returns their results.</summary>
        public T[] Each<T>(int updates, Func<int, T> step)
        {
            var results = new T[updates];
            Exception error = null;
            var done = new CountdownEvent(updates);
            for (int i = 0; i < updates; i++)
            {
                int update = i;
                steps.Enqueue(() =>
                {
                    try { results[update] = step(update); }
                    catch (Exception e) { error = e; }
                    done.Signal();
                });
            }
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done.Wait(100))
            {
                if (ended.IsSet)
                    throw new Exception("The game ended", failure);
                Assert.True(DateTime.Now < end, "the game stopped updating");
            }
            if (error != null)
                throw new Exception("A step failed", error);
            return results;
        }

        /// <summary>Runs a step in the game loop and returns its result.</summary>
        public T Run<T>(Func<T> step) { return Each(1, update => step())[0]; }

        public void Run(Action step) { Run(() => { step(); return 0; }); }

        /// <summary>Waits, an update at a time, until the condition holds.</summary>
        public void Wait(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
                Assert.True(DateTime.Now < end, "timed out");
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Run(() => 0);
        }

        /// <summary>Inside a step: calls GameplayScreen.Update directly, each call counting one second.</summary>
        public void Seconds(int count)
        {
            for (int i = 0; i < count; i++)
            {
                total++;
                Screen.Update(new GameTime(TimeSpan.FromSeconds(total), TimeSpan.FromSeconds(1)), false, false);
            }
        }

        public System.Collections.Generic.List<GameScreen> Screens()
        {
            var manager = Game.Components.OfType<ScreenManager>().Single();
            return (System.Collections.Generic.List<GameScreen>)Field(manager, "screens").GetValue(manager);
        }

        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        public T Get<T>(string name) { return (T)Field(Screen, name).GetValue(Screen); }
        public void Set(string name, object value) { Field(Screen, name).SetValue(Screen, value); }

        public Cue Cue(string name) { return Get<Sonido>(name).getCue(); }
        public SoundState Sound(string name) { return Get<SoundEffectInstance>(name).State; }
        public Vector2 Player { get { return Get<Sprite>("player").Position; } }

        /// <summary>Places the player at a point of the map, facing along angle.</summary>
        public void Place(float x, float y, float angle = 0)
        {
            Run(() =>
            {
                Get<Sprite>("player").Position = new Vector2(x, y);
                Set("angle", angle);
            });
        }

        public void Down(Keys key) { Push(key, true); Frames(3); }
        public void Up(Keys key) { Push(key, false); Frames(3); }

        /// <summary>Waits for the game to end by itself, and for its thread to let it go cleanly.</summary>
        public void WaitForEnd()
        {
            Assert.True(ended.Wait(10000), "the game did not end");
            Assert.Null(failure);
        }

        public void Press(Keys key)
        {
            Down(key);
            Up(key);
        }

        [StructLayout(LayoutKind.Explicit, Size = 56)]
        struct KeyboardEvent
        {
            [FieldOffset(0)] public uint Type;
            [FieldOffset(12)] public byte State;
            [FieldOffset(20)] public int Sym;
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(ref KeyboardEvent e);

        public static void Push(Keys key, bool down)
        {
            int sym = key switch
            {
                Keys.Up => 0x40000052,
                Keys.Down => 0x40000051,
                Keys.Left => 0x40000050,
                Keys.LeftShift => 0x400000E1,
                Keys.Enter => 13,
                Keys.Escape => 27,
                Keys.Space => 32,
                _ => (int)key + 32,
            };
            var e = new KeyboardEvent { Type = down ? 0x300u : 0x301u, State = (byte)(down ? 1 : 0), Sym = sym };
            Assert.Equal(1, SDL_PushEvent(ref e));
        }

        public void Dispose()
        {
            // Every sound is stopped first, so that no song or cue is still streaming as the
            // process ends.
            if (!ended.IsSet)
                Run(() =>
                {
                    Screen.Shutdown();
                    Game.Exit();
                });
            ended.Wait();
        }
    }
}
