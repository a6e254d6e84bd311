using Xunit;

// The WinForms controls handed to the library are made on the test's own thread: run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
