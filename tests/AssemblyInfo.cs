// The client keeps its state in statics (init params, events, the signed-in identity), as one
// application does, so the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
