// The game keeps static state (Globals, Get's caches, the engine's scene), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
