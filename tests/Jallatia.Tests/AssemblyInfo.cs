using Xunit;

// The forms share one Windows Forms message loop under Mono: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
