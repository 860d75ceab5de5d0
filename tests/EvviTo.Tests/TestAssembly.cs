using Xunit;

// Test classes run one after another: under Mono, classes started side by side load assemblies
// concurrently and the test host can crash, and several parts keep their settings in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
