// Stand-in for UnityEngine.Animator: records the state it is told to play; nothing is animated.
namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] string m_State = "";

        /// <summary>Switches to the named state.</summary>
        public void Play(string stateName) { m_State = stateName; }
    }
}
