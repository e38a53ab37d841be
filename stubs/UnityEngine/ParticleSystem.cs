// Stand-in for the Unity engine's ParticleSystem: nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }
}
