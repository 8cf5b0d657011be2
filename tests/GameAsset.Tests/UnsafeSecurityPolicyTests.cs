/*
 * Checks that UnsafeSecurityPolicy.Instate sets a global certificate callback that accepts a
 * certificate with no policy errors and rejects a name mismatch.
 */
using System.Net;
using System.Net.Security;
using Xunit;

public class UnsafeSecurityPolicyTests
{
	[Fact]
	public void AcceptsOnlyCertificatesWithoutPolicyErrors()
	{
		UnsafeSecurityPolicy.Instate();
		RemoteCertificateValidationCallback check = ServicePointManager.ServerCertificateValidationCallback;

		Assert.True(check(null, null, null, SslPolicyErrors.None));
		Assert.False(check(null, null, null, SslPolicyErrors.RemoteCertificateNameMismatch));
		// The callback is process-wide, so it is cleared afterwards.
		ServicePointManager.ServerCertificateValidationCallback = null;
	}
}
