using Xunit;

// The engine stand-in keeps its objects, input and time in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
