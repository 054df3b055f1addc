using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrailerTests
{
	[Fact]
	public void AttachedObjectsSitOnTheTrailerAndTheWaypointBehindIt()
	{
		Engine.NewScene();
		GameObject trailer = new GameObject("AnimalTrailer(Clone)");
		trailer.transform.position = new Vector3(5f, 1f, 3f);
		trailer.transform.rotation = Quaternion.Euler(new Vector3(0f, 90f, 0f));
		GameObject crate = new GameObject("Crate");
		crate.AddComponent<AttachToTrailer>();
		GameObject waypoint = new GameObject("ObjectWaypoint");
		waypoint.AddComponent<AttachToTrailer>();

		Engine.Frame(0.02f);

		Assert.Same(trailer.transform, crate.transform.parent);
		Assert.Same(trailer.transform, waypoint.transform.parent);
		AssertNear(new Vector3(5f, 1f, 3f), crate.transform.position);
		// One unit behind along the trailer's own z axis, which the turn points along world x.
		AssertNear(new Vector3(4f, 1f, 3f), waypoint.transform.position);
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");
	}
}
