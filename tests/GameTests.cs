using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuickEscaper.Game;
using SharpDX.DirectInput;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickEscaper.Tests
{
    public class GameTests
    {
        static readonly Keyboard device = new Keyboard(new DirectInput());
        static readonly MethodInfo update = typeof(Display).GetMethod("Updata", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo render = typeof(Display).GetMethod("Render", BindingFlags.NonPublic | BindingFlags.Instance);
        static Keys[] held = new Keys[0];

        static PlayerState Player { get { return PlayerState.Instance; } }

        public GameTests()
        {
            foreach (UseKeyButton button in EnumHelper.GetValues<UseKeyButton>())
            {
                button.GetAtt().Reset();
            }
            Display.Instance.Scene = new TitleScene();
            Frame();
        }

        /// <summary>Holds these keys, as the keyboard hears them, for one frame of Display.</summary>
        static void Frame(params Keys[] keys)
        {
            foreach (var key in held.Except(keys)) Send(0x101, key);
            foreach (var key in keys.Except(held)) Send(0x100, key);
            held = keys;
            update.Invoke(Display.Instance, null);
        }

        static void Frames(int count, params Keys[] keys)
        {
            for (int i = 0; i < count; i++) Frame(keys);
        }

        static void Send(int message, Keys key)
        {
            var m = Message.Create(IntPtr.Zero, message, (IntPtr)key, IntPtr.Zero);
            device.PreFilterMessage(ref m);
        }

        static void StartFloor(int floor)
        {
            PlayData.Reset();
            Player.Floor = floor;
            Display.Instance.Scene = new ActionScene();
        }

        static Key Bound(UseKeyButton button)
        {
            return button.GetAtt().NowKey;
        }

        [Fact]
        public void TitleMenuWrapsAndOpensScenes()
        {
            Display.Instance.Scene = new TitleScene();
            using (File.OpenRead("リソース/title.png"))
            {
                render.Invoke(Display.Instance, null);
            }
            Frames(2, Keys.Down);
            Frame(Keys.Z);
            Assert.IsType<ConfigScene>(Display.Instance.Scene);

            Display.Instance.Scene = new TitleScene();
            Player.Hp = 1;
            Player.Score = 9;
            Player.Floor = 4;
            Frames(11, Keys.Down);
            Frame(Keys.Z);
            Assert.IsType<ActionScene>(Display.Instance.Scene);
            Assert.Equal(0, Player.Floor);
            Assert.Equal(3, Player.Hp);
            Assert.Equal(0, Player.Score);
            render.Invoke(Display.Instance, null);
        }

        [Fact]
        public void PlayerMovesInsideTheMapAndJumpsOnlyFromTheFloor()
        {
            StartFloor(0);
            Frame(Keys.Right);
            Assert.Equal(23, Player.X);
            Frame(Keys.Left);
            Assert.Equal(20, Player.X);
            Assert.Equal(Direction.Left, Player.Direction);
            Frames(10, Keys.Left);
            Assert.Equal(0, Player.X);
            Frames(130, Keys.Right);
            Assert.Equal(380, Player.X);

            Frame(Keys.Z);
            Assert.Equal(188, Player.Y);
            Frame();
            Frame(Keys.Z);
            Assert.Equal(167, Player.Y);
            Frames(30);
            Assert.Equal(200, Player.Y);
            Assert.True(Player.CanJump);
        }

        [Fact]
        public void SwordShowsAheadAndWaitsForItsCooldown()
        {
            StartFloor(0);
            Frame(Keys.X);
            Assert.True(Player.IsWeaponVisible);
            Assert.Equal(Player.X + 20, Player.WeaponX);
            Frames(10);
            Assert.True(Player.IsWeaponVisible);
            Frame(Keys.X);
            Assert.False(Player.IsWeaponVisible);
            Frames(3);
            Frame(Keys.X);
            Assert.True(Player.IsWeaponVisible);
        }

        [Fact]
        public void DoorLeadsUpOnceItsKeyIsTaken()
        {
            StartFloor(0);
            Player.X = 360;
            var time = Player.Time;
            Frame(Keys.Up, Keys.Z);
            Assert.Equal(1, Player.Floor);
            Assert.Equal(1, Player.Score);
            Assert.Equal(time - 1 + 180, Player.Time);

            Assert.True(DoorState.Instance.IsClose);
            Player.X = 360;
            Frame();
            Assert.Equal(200, Player.Y);
            Frame(Keys.Up);
            Assert.Equal(1, Player.Floor);
            Player.X = 20;
            Frame();
            Assert.False(DoorState.Instance.IsClose);
            Assert.Equal(2, Player.Score);

            DoorState.Instance.Init(150);
            Assert.True(DoorState.Instance.IsClose);
        }

        [Theory]
        [InlineData(3, 3, 240, 3, 419, 0)]
        [InlineData(3, 3, 400, 3, 480, 200)]
        [InlineData(5, 3, 240, 4, 239, 0)]
        [InlineData(5, 5, 240, 5, 239, 200)]
        public void ItemsHealOrScoreWhenFull(int floor, int hp, float time, int expectedHp, float expectedTime, int expectedScore)
        {
            StartFloor(floor);
            Player.Hp = hp;
            Player.Time = time;
            Player.X = 200;
            Frame();
            Assert.False(ItemState.Instance.IsVisible);
            Assert.Equal(expectedHp, Player.Hp);
            Assert.Equal(expectedTime, Player.Time);
            Assert.Equal(expectedScore, Player.Score);
        }

        [Fact]
        public void LowLifeAlwaysFindsALifeItem()
        {
            Player.Hp = 1;
            ItemState.Instance.Init(10);
            Assert.True(ItemState.Instance.IsVisible);
            Assert.Equal(ItemState.ItemType.LifeHeel, ItemState.Instance.Type);
        }

        [Fact]
        public void EnemyTouchHurtsThenGivesInvincibility()
        {
            StartFloor(2);
            Player.X = 170;
            Frame();
            Assert.Equal(2, Player.Hp);
            Frames(59);
            Assert.Equal(2, Player.Hp);
            Frame();
            Assert.Equal(1, Player.Hp);
        }

        [Fact]
        public void SwordRemovesAOneHpEnemyForItsScore()
        {
            StartFloor(2);
            Player.X = 150;
            Frame(Keys.X);
            Assert.Empty(EnemyState.List);
            Assert.Equal(5, Player.Score);
            Assert.Equal(3, Player.Hp);
        }

        [Fact]
        public void ShotsHurtAndLeavePastEitherEdge()
        {
            StartFloor(0);
            EnemyShotState.List.Add(new EnemyShotState(Player.X, Player.Y, Direction.Right));
            EnemyShotState.List.Add(new EnemyShotState(1, 0, Direction.Left));
            EnemyShotState.List.Add(new EnemyShotState(389, 0, Direction.Right));
            EnemyShotState.List.Add(new EnemyShotState(100, 0, Direction.Right));
            Frame();
            Assert.Equal(2, Player.Hp);
            Assert.Equal(2, EnemyShotState.List.Count);
        }

        [Fact]
        public void TimeOutCostsALifeAndRefillsTime()
        {
            StartFloor(0);
            Player.Time = 1;
            Frame();
            Assert.Equal(2, Player.Hp);
            Assert.Equal(240, Player.Time);
        }

        [Fact]
        public void PauseStopsPlayerItemsAndShots()
        {
            StartFloor(3);
            EnemyShotState.List.Add(new EnemyShotState(100, 0, Direction.Right));
            Frame(Keys.P);
            Player.X = 200;
            var time = Player.Time;
            Frames(5, Keys.Right);
            Assert.Equal(200, Player.X);
            Assert.Equal(time, Player.Time);
            Assert.True(ItemState.Instance.IsVisible);
            Assert.Equal(100, EnemyShotState.List[0].X);
            Frame(Keys.P);
            Assert.False(ItemState.Instance.IsVisible);
            Assert.NotEqual(100, EnemyShotState.List[0].X);
        }

        [Fact]
        public void GameOverWritesTheResultAndReturnsToTitle()
        {
            StartFloor(6);
            Player.Score = 7;
            Player.Hp = 0;
            Frames(50);
            Assert.IsType<ActionScene>(Display.Instance.Scene);
            Frame();
            Assert.IsType<GameOverScene>(Display.Instance.Scene);
            Assert.Equal("　　　○ゲームオーバー\n\nフロア 7に到達\n7点\n", File.ReadAllText("結果.txt"));
            render.Invoke(Display.Instance, null);
            Frame(Keys.Z);
            Assert.IsType<TitleScene>(Display.Instance.Scene);
        }

        [Fact]
        public void KeyConfigBindsAttackAndSavesIt()
        {
            Display.Instance.Scene = new ConfigScene();
            Frames(20, Keys.Up);
            Frame(Keys.Z);
            Frame();
            Frame(Keys.A);
            Assert.Equal(Key.A, Bound(UseKeyButton.Attack));
            render.Invoke(Display.Instance, null);

            ConfigData.Save();
            UseKeyButton.Attack.GetAtt().Reset();
            ConfigData.Load();
            Assert.Equal(Key.A, Bound(UseKeyButton.Attack));
            File.Delete("config.txt");
            ConfigData.Load();
            Assert.Equal(Key.X, Bound(UseKeyButton.Attack));
        }

        [Fact]
        public void BoundDecideKeyDoesNotReopenRebinding()
        {
            Display.Instance.Scene = new ConfigScene();
            Frames(29, Keys.Down);
            Frame(Keys.Z);
            Frame();
            Frame(Keys.Space);
            Frame(Keys.Space);
            Frame();
            Frame(Keys.A);
            Assert.Equal(Key.Space, Bound(UseKeyButton.OkayAndJump));
        }

        [Fact]
        public void KeyStateStartsForOneFrameWhileHeld()
        {
            var attack = UseKeyButton.Attack.GetAtt();
            var state = new KeyboardState();
            state.PressedKeys.Add(Key.X);
            attack.Updata(state);
            Assert.Equal(UseKeyState.StartPress, attack.NowState);
            attack.Updata(state);
            attack.Updata(state);
            Assert.Equal(UseKeyState.Pressing, attack.NowState);
            attack.Updata(new KeyboardState());
            Assert.Equal(UseKeyState.NotPress, attack.NowState);
        }
    }
}
