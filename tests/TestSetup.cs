using Xunit;

// The stand-in engine keeps one global frame loop, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
