/*
 * Drives the engine through players and its own clients: commands and their answers, speech heard
 * in the room only, profile lookup, the run status of its loop, and characters arriving at a shell
 * while it reads.
 */
using System.IO;
using System.Threading;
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

			// The first beat brings the opening text.
			Assert.Contains("You wake up with a throbbing headache", p.Beat(1));
			Assert.Contains("authored by Jordan Miller", p.Type("about"));
			// An unknown command gives exactly one line; Beat adds the "\n".
			Assert.Equal("Sorry, your command was not understood.\n", p.Type("xyzzy"));
		}

		[Fact]
		public void SayIsHeardByTheOthersInTheRoomOnly()
		{
			Player one = new Player();
			Player two = new Player(one.Engine);
			Player away = new Player(one.Engine);
			away.Walk("open door|go door");
			// These beats empty the queues, so the checks below see only what follows.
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
			File.WriteAllText("Profiles\\broken", "not a profile");
			try
			{
				// Authenticate returns the stored profile when both name and password match.
				Assert.Equal("tester", Kerberos.Authenticate("tester", "secret")[Profile.PROFILE_NAME]);
				Assert.Null(Kerberos.Authenticate("tester", "wrong"));
				// A name that is only the start of a stored one finds nothing.
				Assert.Null(Kerberos.Authenticate("t", "secret"));

				// a file that can't be read is kept, not overwritten with nothing
				Assert.Null(Kerberos.Authenticate("broken", "secret"));
				// Opening and closing a Profile on the unreadable file leaves its text as it was.
				new Profile("Profiles\\broken").Close();
				Assert.Equal("not a profile", File.ReadAllText("Profiles\\broken"));
			}
			finally
			{
				File.Delete("Profiles\\tester");
				File.Delete("Profiles\\broken");
			}
		}

		[Fact]
		public void ClientJoinsTheBareWorldWhenNoWorldIsLoaded()
		{
			// Initialize isn't called, and the client's look isn't understood.
			Engine engine = Engine.GetInstance();
			ShellClient client = engine.RegisterClient("Test Shell");
			client.AddOutgoingMessage("look");
			engine.HeartBeat();

			Assert.Equal("Sorry, your command was not understood.", client.PopIncomingMessage());
		}

		[Fact]
		public void StatusIsRunningUntilTheLoopHasStopped()
		{
			Engine engine = new Player().Engine;
			// Start runs the loop on its own thread until NotifyStop; the sleep gives it time to
			// begin.
			Thread loop = new Thread(new ThreadStart(engine.Start));
			loop.Start();
			Thread.Sleep(300);

			Assert.Equal(EngineStatus.Running, engine.QueryStatus());
			engine.NotifyStop();
			// Join waits for the loop to end before the status is read again.
			loop.Join();
			Assert.Equal(EngineStatus.NotRunning, engine.QueryStatus());
		}

		[Fact]
		public void InputArrivingWhileTheShellReadsIsKept()
		{
			ShellSocket shell = new ShellSocket(new Player().Engine, 1, new SocketHandler(null));
			Thread arriving = new Thread(delegate() { for (int i = 0; i < 20000; i++) shell.OnMessage("x"); });
			arriving.Start();
			int read = 0;
			// Reading goes on until the writer has ended and nothing waits, so all it sent is
			// counted.
			while (arriving.IsAlive || shell.IsCharWaiting())
			{
				if (shell.IsCharWaiting())
				{
					shell.GetNextChar();
					read++;
				}
			}

			// Exactly 20000 means no character was lost while both threads worked.
			Assert.Equal(20000, read);
		}
	}
}
