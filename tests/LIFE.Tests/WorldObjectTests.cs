/*
 * xUnit tests that drive a new Player through typed commands and check the returned text for
 * phrases about doors, key panels and a socket; Player.Walk runs several commands joined by '|',
 * and each test starts its own Player, so no opened door or used key carries over between tests.
 */
using Xunit;

namespace LIFE.Tests
{
	public class WorldObjectTests
	{
		[Fact]
		public void ClosetDoorOpensBothWaysAndCloses()
		{
			Player p = new Player();

			// The closet door starts closed, so moving through it is refused until it is opened.
			Assert.Contains("You can't go to that.", p.Type("go door"));
			Assert.Contains("You open the closet door.", p.Type("open door"));
			Assert.Contains("Service Bay", p.Type("go door"));
			Assert.Contains("Service Closet", p.Type("go door"));
			Assert.Contains("You close the Door.", p.Type("close door"));
			// Closing an already closed door is reported instead of repeated.
			Assert.Contains("already closed", p.Type("close door"));
			Assert.Contains("You can't go to that.", p.Type("go door"));
			p.Walk("open door|go door");
			Assert.Contains("You close the Door.", p.Type("close door"));
			// With the door closed from the Service Bay side, West is the only exit that look
			// lists.
			Assert.Contains("Exits: West \n", p.Type("look"));
		}

		[Fact]
		public void SecurityDoorStaysLockedUntilItsKey()
		{
			Player p = new Player();
			p.Walk(Player.ToHub + "|u");

			Assert.Contains("is locked", p.Type("open door"));
			Assert.Contains("not impressed", p.Type("use mop in panel"));
			// The panel asks for a held item, and the door cannot be held.
			Assert.Contains("You need to be holding", p.Type("use door in panel"));
			Assert.Contains("is locked", p.Type("open door"));
			Assert.Contains("You hear the door unlock.", p.Type("use pass in panel"));
			Assert.Contains("You open the security door.", p.Type("open door"));
			Assert.Contains("Crew Quarters Hub", p.Type("go door"));
		}

		[Fact]
		public void EngineLockRefusesTheWrongCard()
		{
			Player p = new Player();
			p.Walk(Player.ToHub + "|s");

			// The pass that opens the security panel is turned away here.
			Assert.Contains("is not the right key", p.Type("use pass in panel"));
			Assert.Contains("is locked", p.Type("open door"));
		}

		[Fact]
		public void SocketTakesItsPluginOnceAndTheNarratorScoresIt()
		{
			Player p = new Player();
			string key = p.Walk(Player.ToCrystal);

			Assert.Contains("The display flashes 'use the", key);
			// A second insertion into the same socket is not understood.
			Assert.Contains("not understood", p.Type("use crystal in console"));
			Assert.Contains("You have 36 points", p.Type("score"));
		}
	}
}
