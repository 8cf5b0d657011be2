using Xunit;

// The engine stand-in's world (objects, frames, PlayerPrefs) and the game's singletons are shared
// by every test, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
