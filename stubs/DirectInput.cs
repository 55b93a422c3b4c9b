// Stand-in for DirectInput (SharpDX.DirectInput), Windows' keyboard device API, which cannot run
// here. The keyboard hears the window's key-down and key-up messages through a message filter and
// keeps the set of keys held; like the one physical keyboard, every Keyboard shares that set. A key
// pressed and released between two reads still shows as held in the next read.
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharpDX.DirectInput
{
    /// <summary>The keys a player can bind, named as WinForms' Keys names them.</summary>
    public enum Key
    {
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        Up, Down, Left, Right,
        Space, Return, Escape,
    }

    public class DirectInput
    {
    }

    public class KeyboardState
    {
        public List<Key> PressedKeys { get; } = new List<Key>();

        public bool IsPressed(Key key)
        {
            return this.PressedKeys.Contains(key);
        }
    }

    public class Keyboard : IMessageFilter
    {
        const int WM_KEYDOWN = 0x100;
        const int WM_KEYUP = 0x101;

        static readonly Dictionary<Keys, Key> keyOf = new Dictionary<Keys, Key>();
        static readonly List<Key> held = new List<Key>();
        static readonly List<Key> tapped = new List<Key>();

        static Keyboard()
        {
            foreach (Key key in System.Enum.GetValues(typeof(Key)))
            {
                keyOf[(Keys)System.Enum.Parse(typeof(Keys), key.ToString())] = key;
            }
        }

        public Keyboard(DirectInput directInput)
        {
        }

        public void Acquire()
        {
            Application.AddMessageFilter(this);
        }

        public void GetCurrentState(ref KeyboardState state)
        {
            state.PressedKeys.Clear();
            state.PressedKeys.AddRange(held);
            state.PressedKeys.AddRange(tapped.FindAll(key => !held.Contains(key)));
            tapped.Clear();
        }

        public bool PreFilterMessage(ref Message m)
        {
            Key key;
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_KEYUP) && keyOf.TryGetValue((Keys)((long)m.WParam & 0xFFFF), out key))
            {
                held.Remove(key);
                if (m.Msg == WM_KEYDOWN)
                {
                    held.Add(key);
                    tapped.Remove(key);
                    tapped.Add(key);
                }
            }
            return false;
        }
    }
}
