// Stand-in for the game engine's particle types (ParticleSystem and the old ParticleEmitter): the engine
// can't be had here. Nothing is drawn; they hold whether they play and how many particles were asked for.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public int particleCount { get; private set; }

		public void Emit() { particleCount++; }
		public void Emit(int count) { particleCount += count; }
		public void ClearParticles() { particleCount = 0; }
	}
}
