using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The engine stand-in's world (objects, frames, PlayerPrefs) and the game's singletons are shared
// by every test, so tests run one at a time, and always in the same order (by class, then by name),
// so that a run repeats the last one exactly.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("InNameOrder", "GameAsset.Tests")]
[assembly: TestCaseOrderer("InNameOrder", "GameAsset.Tests")]

public class InNameOrder : ITestCollectionOrderer, ITestCaseOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
		=> collections.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);

	public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> cases) where T : ITestCase
		=> cases.OrderBy(c => c.DisplayName, System.StringComparer.Ordinal);
}
