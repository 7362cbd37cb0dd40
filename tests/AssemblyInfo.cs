using Xunit;

// The scripts keep static state (singletons, PlayerPrefs, id generators, event listeners).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
