using Xunit;

// Tests in one class run one at a time; the classes that run the game in this process share the
// engine's and the game's static state, so they all sit in the "InProcess" collection.
[assembly: CollectionBehavior(MaxParallelThreads = 2)]
