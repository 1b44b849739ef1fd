using Xunit;

// Backend.UserApi keeps its base address, its loggers and its masked strings in static state,
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
