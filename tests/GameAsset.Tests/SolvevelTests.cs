/*
 * Checks the Solvevel SDK tasks as the game uses them: guest login, profile lookups and the local
 * profile cache. The plugin answers one frame later, so each test issues its calls, steps the
 * engine and then inspects the results passed to the callbacks or stored on the task objects.
 */
using System.Collections.Generic;
using Solvevel;
using Solvevel.Exceptions;
using Solvevel.Profile;
using UnityEngine;
using Xunit;

public class SolvevelTests
{
	[Fact]
	public void GuestLoginEndsInItsCallbackWithANewUserId()
	{
		EngineHost.Reset();
		var answers = new List<LoginAsGuestResult>();
		LoginAsGuestTask.Execute((e, result) => { Assert.Null(e); answers.Add(result); });
		LoginAsGuestTask.Execute((e, result) => { Assert.Null(e); answers.Add(result); });
		// Nothing is answered inside Execute itself; both answers arrive only on the next Step.
		Assert.Empty(answers);

		// The plugin answers on the next frame.
		EngineHost.Step();
		Assert.Equal(2, answers.Count);
		Assert.True(answers[0].IsGuest);
		Assert.False(string.IsNullOrEmpty(answers[0].UserId));
		Assert.False(string.IsNullOrEmpty(answers[0].SessionKey));
		// Each guest login gets its own new user id.
		Assert.NotEqual(answers[0].UserId, answers[1].UserId);
	}

	[Fact]
	public void ProfileOfAnUnknownUserEndsItsTaskInUserNotFound()
	{
		EngineHost.Reset();
		// The task form of the call stores its result on Value instead of calling back, so a user
		// is logged in before the lookup.
		LoginAsGuestTask login = LoginAsGuestTask.Execute(GcsSdk.SharedInstance);
		EngineHost.Run(0.1f);
		Assert.NotNull(login.Value);

		GetUserProfileTask task = GetUserProfileTask.Execute(GcsSdk.SharedInstance, "no-such-user");
		EngineHost.Run(0.1f);
		// An unknown user fails the task with UserNotFoundException and leaves Value null.
		Assert.IsType<UserNotFoundException>(task.Exception);
		Assert.Null(task.Value);
	}

	[Fact]
	public void OwnProfileIsCachedAfterItsCallAndClearedByTheNextLogin()
	{
		EngineHost.Reset();
		string userId = null;
		LoginAsGuestTask.Execute((e, result) => userId = result.UserId);
		EngineHost.Step();
		UpdateMyProfileTask.Execute("Knight", (e, result) => Assert.Null(e));
		EngineHost.Step();

		GetMyProfileResult profile = null;
		GetMyProfileTask.Execute((e, result) => profile = result);
		EngineHost.Step();
		Assert.Equal(userId, profile.UserId);
		Assert.Equal("Knight", profile.Nickname);
		// Fetching one's own profile also stores that same result object in ProfileCache.
		Assert.Same(profile, ProfileCache.SharedInstance.MyProfileCache);

		// Now answered from the cache, without waiting for the plugin.
		GetMyProfileResult again = null;
		GetMyProfileTask.Execute((e, result) => again = result);
		// The result is already set before any Step, which shows it came from the cache
		// synchronously.
		Assert.Same(profile, again);

		LoginAsGuestTask.Execute((e, result) => { });
		// Starting a new login clears the cached profile at once, before the plugin answers.
		Assert.Null(ProfileCache.SharedInstance.MyProfileCache);
	}
}
