// The client keeps its state in statics (init params, events, the signed-in identity), as one
// application does, and Mono's WCF reads the client configuration unsafely when clients are made on
// several threads at once: so the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
