using Xunit;

// The library keeps drawing and PNML settings in statics, and the forms share one UI thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
