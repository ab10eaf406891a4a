// The game keeps its state in statics (UserWork, GL, DATA, the engine stand-in's frame loop): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
