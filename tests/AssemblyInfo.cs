// Controls share libgdiplus, which is not safe from several threads at once under Mono.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
