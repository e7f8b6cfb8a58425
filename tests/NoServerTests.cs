/*
 * Checks, without any server, that Generic and AS_DataRequest throw InvalidCastException when
 * given a string where an object array belongs.
 */
namespace KNmICSGCBD.Tests
{
	using System;
	using Xunit;

	public class NoServerTests
	{
		[Fact]
		public void CastsOutsideTheTryThrowInvalidCast()
		{
			KNmICSGC gateway = new KNmICSGC();
			object dataOut;
			Assert.Throws<InvalidCastException>(() => gateway.Generic("x", out dataOut));
			Assert.Throws<InvalidCastException>(() => gateway.AS_DataRequest("p", "x"));
		}
	}
}
