using System.IO;
using LIFE;
using Xunit;

namespace LIFE.Tests
{
	public class EngineTests
	{
		[Fact]
		public void TypedCommandReachesTheWorldAndComesBack()
		{
			Player p = new Player();

			Assert.Contains("You wake up with a throbbing headache", p.Beat(1));
			Assert.Contains("authored by Jordan Miller", p.Type("about"));
			Assert.Equal("Sorry, your command was not understood.\n", p.Type("xyzzy"));
		}

		[Fact]
		public void SayIsHeardByTheOthersInTheRoomOnly()
		{
			Player one = new Player();
			Player two = new Player(one.Engine);
			Player away = new Player(one.Engine);
			away.Walk("open door|go door");
			one.Beat(1);
			two.Beat(1);

			Assert.Contains("You say 'hello'.", one.Type("say hello"));
			Assert.Contains("you says 'hello'.", two.Beat(1));
			Assert.DoesNotContain("hello", away.Beat(1));
		}

		[Fact]
		public void KerberosFindsAStoredProfileByNameAndPassword()
		{
			Profile stored = new Profile("Profiles\\tester");
			stored[Profile.PROFILE_NAME] = "tester";
			stored[Profile.PROFILE_PASSWORD] = "secret";
			stored.Close();
			try
			{
				Assert.Equal("tester", Kerberos.Authenticate("tester", "secret")[Profile.PROFILE_NAME]);
				Assert.Null(Kerberos.Authenticate("tester", "wrong"));
				Assert.Null(Kerberos.Authenticate("t", "secret"));
			}
			finally
			{
				File.Delete("Profiles\\tester");
			}
		}
	}
}
