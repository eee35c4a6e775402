/*
 * Builds the whole ship map for the Dordeno module and places a new player in it. ConstructWorld
 * creates one region with every location, actor and portal, and delegates four wings to helper
 * methods that each return their entry location for linking to the Central Hub. Objects made in
 * one place are passed into others: the janitorial pass and mop go to the crew-quarters lock, the
 * cryogenic crystal goes to both the command console and the doctor's bed, the card from the
 * OctavianActor goes to the engine lock, and the engine room's memory stick reaches the cat.
 * Public fields keep references to key rooms and actors after construction. AssignPersona places
 * the player in the start room, falling back to the nether room when none is set.
 */
using System;
using LIFE;
using HyperParser;
using LIFE.Commands;
namespace Dordeno
{
	/// <summary>
	/// Game world whose layout is built entirely in ConstructWorld; the fields below are null until
	/// that method has run.
	/// </summary>
	public class DordenoWorld : World, IWorld
	{		
		// Declare custom variables for the world you are creating.
		public Location locationCentralHub;
		/// <summary>
		/// Set to the Cryo-bed location that all three DordenoButton actors are given; stays null
		/// before ConstructWorld runs.
		/// </summary>
		public Location FinishLocation = null;
		/// <summary>
		/// Set to the Cryo-Sleep Room that holds the three buttons.
		/// </summary>
		public Location ButtonRoom = null;
		/// <summary>
		/// Set by CreateEngine to the engine control ActorSocket, the socket that expects the
		/// memory stick.
		/// </summary>
		public Actor mEngineDesc=null;
		
		/// <summary>
		/// Set by CreateCommandArea to the star ActorDescribe in the Command Center.
		/// </summary>
		public Actor mStarView = null;
		/// <summary>
		/// Set by CreateEngine to the engine-room computers ActorDescribe, whose text points at the
		/// memory stick under the shelf.
		/// </summary>
		public Actor mEngineConsole = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public DordenoWorld():base()
		{
			// Assigned after the base World constructor has run, so it replaces whatever name the
			// base sets.
			this.Name = "Dordeno Module v1.0";
		}
		
		/// <summary>
		/// Constructs small ship puzzle, with a few unamed locations.
		/// </summary>
		public override void ConstructWorld()
		{
			// Every location in this world, including those built by the helper methods, is
			// created from this one region.
			Region newRegion = this.CreateRegion("HMSE Dordeno");			
			// The bay's only plain exit is west to the hall; the closet links to it only through
			// the door built below.
			Location serviceBayLocation = newRegion.CreateLocation("Service Bay", "You are standing in the middle of a large two-story service area with various caution markings on the floor and walls.  This is where the docking doors open and the cargo is loaded.  To the west you see a small hallway leading from the bay.");
			// Scenery only: it has keywords and a description but is given no search object or
			// socket.
			serviceBayLocation.AddActor(new ActorDescribe("doors", "service bay doors",
						   "The service bay doors are closed and should probably stay that way; after all, you are in space.",
						   new string[] {"doors", "service bay doors", "docking doors", "bay doors"}));
			// AssignPersona places the player here when StartingLocation is null.
			NetherLocation = newRegion.CreateLocation("Nothing.", "You see nothing.");
			NetherLocation.Rules.Add(RuleBuilder.BuildRules(new CmdReset())); // forces a total reset.
			
			// Inherited World field that this class assigns but does not read itself.
			SuccessLocation = newRegion.CreateLocation("Sleeping.",
				"The sleep brings peaceful dreams at last.  You have saved the ship and " +
				"enjoy a very long, wonderful and deep sleep on the ride home.");
			// AssignPersona places each new persona here once this is set.
			StartingLocation =
				newRegion.CreateLocation("Service Closet",
				                         "This is a small, cramped closet filled with " +
				                         "cleaning supplies and shelves.  There is " +
				                         "a nondescript closet door in the wall.");

			// The same pass object is scored, placed in the closet, hidden as the shelves' search
			// object, and later handed to CreateLivingArea as the card for the crew-quarters lock.
			SimpleActor pass = new SimpleActor("janitorial pass", "a janitorial pass",
			                                   "This security pass is marked 'Janitor' and is very worn" +
			                                   " on the edges.  Hopefully it still works.",
			                                   new string[] { "pass", "janitorial pass" }, false, false);
			// The mop is passed to the crew-quarters DoorLockJanitor along with the pass.
			SimpleActor mop = new SimpleActor("floor mop", "a mop",
			                                     "This dilapidated mop has obviously seen many years of use.  The handle looks rather fragile.",
			                                  new string[] { "mop", "floor mop", "handle" }, true, true);
			// The score values set throughout ConstructWorld and its helpers range from 3 for the
			// mop to 22 for the hidden mouse.
			pass.ScoreValue = 5;
			StartingLocation.AddActor(pass);
			StartingLocation.AddActor(mop);
			mop.ScoreValue = 3;
			
			// Searching these shelves is tied to the pass below; the supplies description steers
			// the player toward them.
			ActorDescribe shelfContainer =
				new ActorDescribe("storage shelves", "some storage shelves",
			                  "The storage shelves cover the entire wall and are laced with many " +
			                  "nick-nacks.",
			                  new string[] {"shelves", "shelf", "storage"});
			StartingLocation.AddActor(shelfContainer);
			
			// The keyword "nick-nacks" is given to the supplies, while the phrase itself appears
			// in the shelves' description.
			ActorDescribe cleaningSupplies =
				new ActorDescribe("supplies", "some supplies",
			                  "There are many different kinds of cleaner, but nothing looks useful.  Those shelves are covered in loose junk.",
			                  new string[] {"supplies", "cleaning supplies", "stuff", "nick-nacks"});
			StartingLocation.AddActor(cleaningSupplies);
			
			// The pass is both in the closet's actor list and set as the shelves' search object,
			// so it is reachable both ways the engine offers.
			shelfContainer.SearchObject = pass;
			
			// Gets both end locations and a null lock, unlike the two security doors built later,
			// which are tied to a DoorLock and start locked.
			Door doorCentral =
				new Door("closet door", "a small door",
			             "Before you is a an open closet door that leads out into the service bay.",
			             "The door that leads from the closet to the Service Bay is closed.",
			             new string[] {"closet", "door", "small door"},
	                     StartingLocation, serviceBayLocation, false, "Door", "Door", null);
			// Links the service bay on its east side to the Central Hub on its west side.
			Location serviceBayHallLocation = newRegion.CreateLocation("Service Bay Hall", "This thin hallway is marked up from cargo being moved through it.  The metal flooring is bent in places, but the most noticeable feature is that the walls are covered with blood and burnt striations.  The hall runs west and east.");
			ActorDescribe hallwayBlood =
				new ActorDescribe("blood", "a set of blood markings",
			                  "The blood is dry and old.  It's hard to tell what could have made these marks, but it looks like maybe a fight broke out.",
				new string[] {"blood", "marks", "striations"});
			serviceBayHallLocation.AddActor(hallwayBlood);
			// Every wing of the ship meets here; the portals are wired near the end of
			// ConstructWorld, once the helper methods have returned their entry rooms.
			Location centralHubLocation = newRegion.CreateLocation("Central Hub", "You are in the Central Hub of the ship." +
                                                               "  Corridors go in all directions, and there is " +
                                                               "a convenient placard map here.");
			// The directions on this map match the portals set for the hub below: north command,
			// east service hall, south engineering, west medical, up crew quarters, down biology
			// lab.
			ActorDescribe hubMap =
				new ActorDescribe("placard map", "a placard map",
			                  "This steel map is bolted to the wall.  You summarize from the map that " +
			                  "north leads toward the Command Center, west to the Medical " +
			                  "facility, east to the Service Bay, south to Engineering, " +
			                  "and two ramps lead up and down to the Crew Quarters and Biology Lab" +
			                  ", respectively.",
				new string[] {"placard", "sign", "map"});
			centralHubLocation.AddActor(hubMap);
			
			// This one dead mouse is given to both the MouseActor and the CatActor, so they act on
			// the same object.
			SimpleActor deadMouse = new SimpleActor("dead mouse", "a dead grey mouse",
			                                        "The body of a small grey mouse.",
			                                        new string[] {"mouse", "dead mouse", "body"},
			                                        true, true);
			// The tame mouse is not placed here; CreateBioArea hides it in one randomly chosen
			// forest room.
			MouseActor tameMouse = new MouseActor(deadMouse);
			// Starts hidden; CreateBioArea sets it hidden again and not gettable when it places
			// it.
			tameMouse.IsVisible = false;
			// Stored so other code can reach the hub after construction.
			this.locationCentralHub = centralHubLocation;
			
			// end first wing
			// create wings
			
			serviceBayLocation.CreateStandardPortals(null, null, null, serviceBayHallLocation);
			// East leads back to the bay and west to the hub, which matches the hall text "runs
			// west and east".
			serviceBayHallLocation.CreateStandardPortals(null, serviceBayLocation, null,centralHubLocation);
			// The medical wing runs hub, corridor, lab, cryo room; its portals are wired at the
			// end of ConstructWorld.
			Location medicalCorridorLocation =
				newRegion.CreateLocation("Medical Lab corridor",
				                         "This thin corridor is the last part of the ship you saw before cryo-sleep.  " +
				                         "The floor is a long metal grate that clanks as you walk.");
			Location medicalBayLocation =
				newRegion.CreateLocation("Medical Lab",
				                         "You are in the center of the Medical Lab.  " +
				                         "Equipment for cryo-freeze lines the walls, and " +
				                         "there are computers everywhere.  You see all sorts of instruments and electronics that look " +
				                         "like fun.");
			Location cryoBayLocation =
				newRegion.CreateLocation("Cryo-Sleep Room",
				                         "This chilly room sports several cryo-beds, most of which are now inoperable.  " +
				                         "The low roof and clouds of cold air remind you of frostbite you once had as a child.");
			// Has an empty description; it is reached through the buttons rather than through any
			// portal in this method.
			Location cryoBedLocation = newRegion.CreateLocation("Cryo-bed", "");
			// The three buttons share the same text apart from colour, and each is given the same
			// Cryo-bed location.
			DordenoButton blueButton = new DordenoButton("blue button", "a blue button",
			                                         "This is a blue button on the cryogenic controls console.  " +
			                                         "One of these buttons would activate the cryobed if it were " +
			                                         "reset from the command room.", new string[] {"blue", "blue button"}, false, false,
			                                         cryoBedLocation);
			DordenoButton redButton = new DordenoButton("red button", "a red button",
			                                        "This is a red button on the cryogenic controls console.  " +
			                                        "One of these buttons would activate the cryobed if it were " +
			                                        "reset from the command room.", new string[] {"red", "red button"}, false, false,
			                                        cryoBedLocation);
			DordenoButton greenButton = new DordenoButton("green button", "a green button",
			                                          "This is a green button on the cryogenic controls console.  " +
			                                          "One of these buttons would activate the cryobed if it were " +
			                                          "reset from the command room.", new string[] {"green", "green button"}, false, false,
			                                          cryoBedLocation);
			// All three buttons sit in the Cryo-Sleep Room, which is also stored as ButtonRoom.
			cryoBayLocation.AddActor(blueButton);
			cryoBayLocation.AddActor(greenButton);
			cryoBayLocation.AddActor(redButton);
			FinishLocation = cryoBedLocation;
			ButtonRoom = cryoBayLocation;

			LIFE.DefaultIF.ActorChessBoard chessBoard = new LIFE.DefaultIF.ActorChessBoard();
			// Must be created before CreateEngine is called, because its securityCard becomes the
			// key for the engine-room lock.
			LIFE.DefaultIF.OctavianActor octavian = new LIFE.DefaultIF.OctavianActor();
			medicalBayLocation.AddActor(octavian);
			// Searching the beds is tied to the glass shard, which is also added to the room
			// directly.
			ActorDescribe cryoBeds =
				new ActorDescribe("Cryo beds", "a bank of Cryo-beds",
			                  "This row of obviously now-inoperable cryo beds sits like eggs " +
			                  "waiting to hatch.  The bed at the end of the row appears intact, " +
			                  "and perhaps able to function if you were to activate it, but you " +
			                  "remember that must be done from the command center.  The frosted glass " +
			                  "sends flashes of nightmarish sleep through your once-frozen mind.  " +
			                  "You're glad to be awake now, especially with those broken glass shards " +
			                  "from the enclosures scattered in some of the open pods.",
				new string[] {"cryo-beds", "beds", "pods"});
			// Scores 10 and is reachable both as the beds' search object and as an actor in the
			// room.
			SimpleActor cryoGlass = new SimpleActor("glass shard", "a shard of glass",
			                                        "This dangerous-looking glass shard is about " +
			                                        "12 centimeters long.  You admire it's sharpness.",
				new string[] {"shard", "glass", "shard of glass"}, false, false);
			cryoGlass.ScoreValue = 10;
			cryoBeds.SearchObject = cryoGlass;
			cryoBayLocation.AddActor(cryoBeds);
			cryoBayLocation.AddActor(cryoGlass);
			// Not added to any room here; CreateCommandArea uses it as the plug its console socket
			// expects, and CreateLivingArea hides it under the doctor's bed.
			ActorPlugin cryoCrystal = new ActorPlugin("cryogenic crystal", "a cryogenic crystal",
			                                          "This is a thin, long white crystal containing " +
			                                          "a blue liquid marked 'cryo-B'.  It presumably will " +
			                                          "activate a cryo-bed.",
			                                          new string[] {"crystal", "cryo-crystal", "cryocrystal", "cryo"}, false, false);
			
			// Each helper builds one wing and returns its entry room, which the hub portals below
			// link to.
			Location commandLocation = CreateCommandArea (newRegion, centralHubLocation, cryoCrystal);
			Location bioLocation = CreateBioArea (newRegion, centralHubLocation, tameMouse);
			Location livingLocation = CreateLivingArea (newRegion, centralHubLocation, pass, mop, cryoCrystal);
			// Out values filled only by CreateEngine; the CatActor below needs both, so it must be
			// built after that call.
			Actor memoryStick;
			Location memoryLocation;
			// Receives the OctavianActor's card as the engine lock key, and hands back the memory
			// stick and the engine room.
			Location engineLocation = CreateEngine(newRegion, centralHubLocation, octavian.securityCard, out memoryStick,
			                                       out memoryLocation);
			// Set here, after both the MouseActor and the CatActor hold the same dead mouse.
			deadMouse.ScoreValue = 10;
			// Given the dead mouse, the memory stick and the engine room that CreateEngine
			// returned through its out parameters.
			CatActor tiberius = new CatActor(deadMouse, memoryStick, memoryLocation);
			centralHubLocation.AddActor(tiberius);
			// North to the command corridor, east to the service bay hall, south to the
			// engineering hallway, west to the medical corridor.
			centralHubLocation.CreateStandardPortals(commandLocation, serviceBayHallLocation, engineLocation, medicalCorridorLocation);
			// Up leads to the crew quarters hallway and down to the biology lab hallway, matching
			// the placard map.
			centralHubLocation.CreateUpDownPortals(livingLocation, bioLocation);
			// The corridor returns east to the hub and leads west to the medical lab.
			medicalCorridorLocation.CreateStandardPortals(null, centralHubLocation, null, medicalBayLocation);
			// The medical lab leads north to the cryo room and east back to the corridor; the cryo
			// room's only exit is south.
			medicalBayLocation.CreateStandardPortals(cryoBayLocation, medicalCorridorLocation, null, null);
			cryoBayLocation.CreateStandardPortals(null, null, medicalBayLocation, null);
		}
		
		/// <summary>
		/// Passes every command to World.Parse unchanged.
		/// </summary>
		public override void Parse(LIFE.Command command, LIFE.Object sender)
		{
			base.Parse(command, sender);
		}
		
		/// <summary>
		/// Runs only the base World heartbeat.
		/// </summary>
		public override void HeartBeat()
		{
			base.HeartBeat();
		}
		
		/// <summary>
		/// Creates the player's persona and places it in the starting location.
		/// </summary>
		/// <param name="newClient"></param>
		/// <returns></returns>
		public override Persona AssignPersona(ShellClient newClient)
		{
			// Every player gets a DordenoPersona tied to this world and named "you".
			Persona persona = new DordenoPersona(newClient, "you", this);
			persona.PrefixName = "you";
			// StartingLocation is set by ConstructWorld; the nether room is used only when it is
			// still null.
			if (StartingLocation == null)
			{
				// The persona is added to the room's actors before its arrival handler runs, in
				// both branches.
				NetherLocation.AddActor(persona);
				persona.OnArriveLocation(NetherLocation);
			}
			else
			{
				StartingLocation.AddActor(persona);
				persona.OnArriveLocation(StartingLocation);
			}
			// Equipment is given only after the persona has been placed in a room.
			EquipPersona(persona);
			return persona;
		}
		
		/// <summary>
		/// Constructs the command area
		/// </summary>
		/// <param name="newRegion"></param>
		/// <param name="centerOfShip"></param>
		/// <param name="cryoPlug"></param>
		/// <returns></returns>
		Location CreateCommandArea(Region newRegion, Location centerOfShip, ActorPlugin cryoPlug)
		{
			// This corridor is the wing's entry room: it is returned to ConstructWorld and linked
			// south to the hub.
			Location commandLocation =
				newRegion.CreateLocation("Main Corridor", "This is the main corridor;  this is a spotless area " +
				                         "which is very small and reminds you of an underground tunnel.  " +
				                         "Ahead you see a large area with bright lights.");
			Location commandEscBayLocation =
				newRegion.CreateLocation("Escape Pod Bay",
				                         "The main corridor breaks into the Escape pod bay, where you can clearly " +
				                         "see there are no escape pods left.  The main corridor continues onward through " +
				                         "a small entryway to the north.  The ceiling here is tall and covered in " +
				                         "bright spotlights.");
			// Scenery only; its description says the escape bay doors stay locked, and no portal
			// or door leads out of this bay except along the corridor.
			commandEscBayLocation.AddActor(new ActorDescribe("escape pods", "an empty pod bay",
			                                                 "This empty bay is characterized by a lack of escape " +
			                                                 "pods and the sloppy heat marks from their engines; someone " +
			                                                 "was in a hurry to get off the ship and didn't care if " +
			                                                 "they did damage on the way out.  The escape bay doors " +
			                                                 "are locked down and will probably never open again.", new string[] {"pods", "pod", "escape pods", "escape pods"
				                                                                                                                      , "escape bay", "escape pod", "bay"}));
			
			// The wing's last room; the cryo console and the memory-use rule are attached here.
			Location commandCenterLocation =
				newRegion.CreateLocation("Command Center",
				                         "This is the command center, where the view screens show an image that " +
				                         "turns your skin pale;  a large star blazes brightly in front of the ship.  " +
				                         "Computers line the walls, and are working in a frenzy to handle the radiation " +
				                         "from the star.  You hope that the star does not become the final resting place " +
				                         "of the Dordeno.");
			// Its description points the player to the cryo-sleep console added below.
			commandCenterLocation.AddActor(new ActorDescribe("computers", "a cluster of computers",
			                                                 "The command computers are working overtime.  They cover " +
			                                                 "almost every surface in view.  You see a console labelled 'cryo-sleep' to your left.", new string[] {"computers", "computer", "walls"}));
			// Shares the keywords "placard", "panel", "sign" and "wall" with the Biology Lab
			// placard, but the two are placed in different rooms.
			ActorDescribe centerMap =
				new ActorDescribe("Command Center placard", "a metal placard",
			                  "You see a metal placard, much like the map in the center of " +
			                  "ship.  It is cut from some sort of steel and bolted to the wall.  The " +
			                  "placard reads 'Dordeno Command Center - Flight crew only'.",
				new string[] {"placard", "panel", "sign", "wall"});
			commandCenterLocation.AddActor(centerMap);
			
			// Stored in mStarView after it is added to the room.
			ActorDescribe centerView =
				new ActorDescribe("star", "a view of a star",
			                  "Yes, it's star.  It's big, it's hot, it's getting closer.  " +
			                  "Now do something about it.",
				new string[] {"view", "sun", "star"});
			commandCenterLocation.AddActor(centerView);
			mStarView = centerView;
			
			// The socket is paired with the cryogenic crystal passed in as cryoPlug, which
			// CreateLivingArea hides under the doctor's bed.
			ActorSocket cryoActor =
				new ActorSocket("console", "a cryo-sleep console",
			                  "This is the control console for the cryo-sleep beds.  There is one " +
			                  "flashing slot, marked 'reset'.  It's long and thin.",
			                new string[] {"slot", "cryo", "cyro-sleep", "console", "panel"}, false, false, cryoPlug);
			
			commandCenterLocation.AddActor(cryoActor);
			// Corridor north to the escape bay and south to the hub; the bay leads north to the
			// Command Center; the Command Center's only exit is south.
			commandLocation.CreateStandardPortals(commandEscBayLocation, null, centerOfShip, null);
			commandEscBayLocation.CreateStandardPortals(commandCenterLocation, null, commandLocation, null);
			commandCenterLocation.CreateStandardPortals(null, null, commandEscBayLocation, null);
			
			// The same memory-use command rule is also added to the engine room, the other room
			// with an ActorSocket.
			commandCenterLocation.Rules.Add(RuleBuilder.BuildRules(new CmdMemoryUse()));

			// Returns the corridor, not the Command Center, because the corridor is the room
			// linked to the hub.
			return commandLocation;
		}
		
		/// <summary>
		/// Constructs the Bio area.
		/// </summary>
		/// <param name="newRegion"></param>
		/// <param name="centerOfShip"></param>
		/// <param name="mouse"></param>
		/// <returns></returns>
		Location CreateBioArea(Region newRegion, Location centerOfShip, Actor mouse)
		{
			// The wing's entry room: its only exits are north to Hydroponics and up the ramp to
			// the hub.
			Location bioLocation =
				newRegion.CreateLocation("Biology Lab hallway",
				                         "This cramped hallway ends in a ramp that rises up to the next floor.  " +
				                         "A wonderful scent of flowers eminates from the north, amongst the " +
				                         "calls of small birds.  The floor is an open grate to prevent " +
				                         "water and moisture from accumulating on the floor.");
			// Its keywords match those of the Command Center placard, but each placard sits in its
			// own room.
			bioLocation.AddActor(new ActorDescribe("Biology Lab placard", "a metal placard",
			                                       "You see a metal placard, much like the map in the center of " +
			                                       "ship.  It is cut from some sort of steel and bolted to the wall.  The " +
			                                       "placard reads 'Dordeno Biology Lab, Animal Containment and Hydroponics'.", new string[] {"placard", "panel", "sign", "wall"}));
			// Hydroponics joins the hallway to the forest maze: north to forest 2, east to forest
			// 5, south to the hallway, west to forest 4.
			Location hydroroomLocation =
				newRegion.CreateLocation("Hydroponics",
				                         "This is obviously the Hydroponics area of the Biology Lab.  The roof climbs " +
				                         "into a large geodesic glass ceiling, with vines hanging down to the rows of green plants and lush flowers.  " +
				                         "The air is filled with a heavy scent of pollen, and the moisture from the air sticks to you like glue.  " +
				                         "To the east and west, the greenery is thicker, and turns into trees.");
			hydroroomLocation.AddActor(new ActorDescribe("ceiling", "a tall ceiling",
			                                             "The ceiling is a beautiful bit of architecture, created in a geodesic shape.  " +
			                                             "It is unfortunate how the plants have covered some of it, but you can still see " +
			                                             "the stars rushing past as the ship moves through space.", new string[] {"roof", "ceiling", "dome"}));
			hydroroomLocation.AddActor(new ActorDescribe("vines", "a group of vines",
			                                       "Yes, the vines are slimey and hang down irritatingly low.  " +
			                                       "Some even have flowers growing from them, but you doubt they would " +
			                                       "hold your weight, so Tarzan antics will have to wait.", new string[] {"vines", "plants", "flowers"}));
			// Hydroponics links south back to this hallway through its own portal call at the end
			// of this method.
			bioLocation.CreateStandardPortals(hydroroomLocation, null, null, null);
			bioLocation.CreateUpDownPortals(centerOfShip, null);
			
			// Each forest room gets its own foliage instance; only the fifth mentions mouse
			// droppings.
			ActorDescribe hydrofoliage = new ActorDescribe("plants", "vegetation",
			                                               "You see plants and trees all around you.", new string[] {"plants", "floor", "trees"});
			ActorDescribe hydrofoliage2 = new ActorDescribe("plants", "vegetation",
			                                                "You see plants and trees all around you.", new string[] {"plants", "floor", "trees"});
			ActorDescribe hydrofoliage3 = new ActorDescribe("plants", "vegetation",
			                                                "You see plants and trees all around you.", new string[] {"plants", "floor", "trees"});
			ActorDescribe hydrofoliage4 = new ActorDescribe("plants", "vegetation",
			                                                "You see plants and trees all around you.", new string[] {"plants", "floor", "trees"});
			ActorDescribe hydrofoliage5 = new ActorDescribe("plants", "vegetation",
			                                                "You see plants and trees all around you.  You see what " +
			                                                "might be mouse droppings on the floor.", new string[] {"plants", "floor", "trees"});
			
			// The five forest rooms have the same name and text; they differ only in their exits
			// and contents.
			Location forestLocation =
				newRegion.CreateLocation("Hydroponics forest",
				                         "You are surrounded by thick green trees of all species, grown in hydroponic bases.  " +
				                         "Vines hang all around you, climbing to the tall ceiling.  The air is thick and musty " +
				                         "with the smell of plants.");
			Location forestLocation2 =
				newRegion.CreateLocation("Hydroponics forest",
				                         "You are surrounded by thick green trees of all species, grown in hydroponic bases.  " +
				                         "Vines hang all around you, climbing to the tall ceiling.  The air is thick and musty " +
				                         "with the smell of plants.");
			Location forestLocation3 =
				newRegion.CreateLocation("Hydroponics forest",
				                         "You are surrounded by thick green trees of all species, grown in hydroponic bases.  " +
				                         "Vines hang all around you, climbing to the tall ceiling.  The air is thick and musty " +
				                         "with the smell of plants.");
			Location forestLocation4 =
				newRegion.CreateLocation("Hydroponics forest",
				                         "You are surrounded by thick green trees of all species, grown in hydroponic bases.  " +
				                         "Vines hang all around you, climbing to the tall ceiling.  The air is thick and musty " +
				                         "with the smell of plants.");
			Location forestLocation5 =
				newRegion.CreateLocation("Hydroponics forest",
				                         "You are surrounded by thick green trees of all species, grown in hydroponic bases.  " +
				                         "Vines hang all around you, climbing to the tall ceiling.  The air is thick and musty " +
				                         "with the smell of plants.");
			forestLocation.AddActor(hydrofoliage);
			forestLocation2.AddActor(hydrofoliage2);
			forestLocation3.AddActor(hydrofoliage3);
			forestLocation4.AddActor(hydrofoliage4);
			forestLocation5.AddActor(hydrofoliage5);
			Location spotForMouse = null;
			// Random.Next(1,6) returns 1 to 5 because the upper bound is exclusive, so the five
			// cases cover every roll, and each forest room is chosen with equal odds.
			switch(new Random().Next(1,6))
			{
				case 1:
					spotForMouse = forestLocation;
					break;
				case 2:
					spotForMouse = forestLocation2;
					break;
				case 3:
					spotForMouse = forestLocation3;
					break;
				case 4:
					spotForMouse = forestLocation4;
					break;
				case 5:
					spotForMouse = forestLocation5;
					break;
				default:
					spotForMouse = forestLocation2;
					break;
			}
			// This foliage replaces the generic one in the mouse's room, and searching it is tied
			// to the mouse.
			ActorDescribe normalFoliage =
				new ActorDescribe("plants", "a cluster of plants",
			                  "This is a group of broad-leaf plants.  Very nice.",
				new string[] {"plants", "floor", "trees"});
			// Clears the room's actor list, whose only actor so far is its foliage; on a roll of 5
			// this removes the mouse-droppings hint from forest 5, so the hint only appears when
			// the mouse is elsewhere.
			spotForMouse.Actors.Clear();
			spotForMouse.AddActor(normalFoliage);
			normalFoliage.SearchObject = mouse;
			// The mouse is the highest-scoring object in this world.
			mouse.ScoreValue = 22;
			spotForMouse.AddActor(mouse);
			mouse.IsVisible = false; // makes it visible later on command
			mouse.IsGettable = false; // makes it gettable later
			// North of the first forest room; its only exit is south back to it.
			Location animalLocation =
				newRegion.CreateLocation("Animal containment",
				                         "This room seems out of place in the forest of the lab;  the walls are " +
				                         "lined with cages, holding a wonderful variety of small animals from " +
				                         "Sinatores to Old Earth Muskrat.  Most are asleep, but you can hear some making noises.");
			// The cage's nametag ties the missing animal to the notebook in the Biology Lab, which
			// describes a lab bobcat.
			animalLocation.AddActor(
				new SimpleActor("open animal cage", "an open animal cage",
				                "This is an wire grid animal cage in a row of cages, with a nametag on the door, " +
				                "reading 'Bobcat'.  That sounds dangerous!",
				                new string[] {"cage", "animal cage", "open cage" }, true, false));
			animalLocation.AddActor(
				new SimpleActor("empty box of rat poison", "an empty box of rat poison",
				                "This is an empty box of rat poison.  Apparently the lab has, or had, " +
				                "an infestation of rodents.",
				                new string[] {"poison", "box", "empty box", "empty box of rat poison"},
				                true, true));
			// North of forest 3; its only exit is south back to it.
			Location labLocation =
				newRegion.CreateLocation("Biology Lab",
				                         "Welcome to the Biology Lab!  This amazing room is filled with lab equipement, " +
				                         "burners, flasks and microscopes.  You marvel at the technology and machinery.  " +
				                         "The large white desks on either side of the room are clean, aside from some books.");
			// The notebook's score is set with an object initializer on the constructor call.
			labLocation.AddActor(new ActorReadable("leather notebook", "a black leather notebook",
			                                       "How trite!  A leather notebook, like the kind they used to make on " +
			                                       "Old Earth, from dead cow, as you remember.  The book is open in the middle, " +
			                                       "spread on the desk.",
			                                       new string[] {"book", "notebook", "leather book" },true, true,
			                                       "Log Entry, Departing Alpha One - " +
			                                       "As we leave port today, I have discovered something amazing.  Tiberius, our lab Bobcat, is able to " +
			                                       "understand simple English!  I ordered him around today and he actually listened to me!  Tiberius is a " +
			                                       "5th generation, so I would expect above-normal intelligence, but nothing of this magnitude.  His attention is much better when " +
			                                       "he is well fed, otherwise he ignores me.  The ship is leaving, so I must lock down the lab and head " +
			                                       "to Cryo-Sleep for the rest of the journey to Tau Ceti. - Morgan Allan")
				{ScoreValue = 10});
			
			// The maze's exits do not always reverse: south from forest 4 reaches forest 5, but
			// north from forest 5 leads to forest 3.
			forestLocation.CreateStandardPortals(animalLocation, forestLocation2, forestLocation4, forestLocation3);
			forestLocation2.CreateStandardPortals(null,forestLocation3,hydroroomLocation,forestLocation);
			forestLocation3.CreateStandardPortals(labLocation,forestLocation,forestLocation5,forestLocation2);
			// Forest 4 sends both south and west to forest 5.
			forestLocation4.CreateStandardPortals(forestLocation,hydroroomLocation,forestLocation5,forestLocation5);
			// Forest 5 sends both east and south to forest 4.
			forestLocation5.CreateStandardPortals(forestLocation3,forestLocation4,forestLocation4,hydroroomLocation);
			hydroroomLocation.CreateStandardPortals(forestLocation2,forestLocation5,bioLocation,forestLocation4);
			animalLocation.CreateStandardPortals(null, null, forestLocation, null);
			labLocation.CreateStandardPortals(null, null, forestLocation3, null);
			// Returns the hallway, which the hub links to with its down portal.
			return bioLocation;
		}
		
		/// <summary>
		/// Constructs living area and door that requires card
		/// </summary>
		/// <param name="newRegion"></param>
		/// <param name="centerOfShip"></param>
		/// <param name="janitorCard"></param>
		/// <param name="mop"></param>
		/// <param name="plugin"></param>
		/// <returns></returns>
		Location CreateLivingArea(Region newRegion, Location centerOfShip, SimpleActor janitorCard, SimpleActor mop, ActorPlugin plugin)
		{
			// The wing's entry room; its only plain exit is down the ramp to the hub, and the crew
			// hub is reached only through the security door.
			Location livQuartLocation =
				newRegion.CreateLocation("Crew Quarters hallway",
				                         "This spherical room has gunmetal walls and joins the crew quarters to the central hub via a ramp " +
				                         "leading down.  To the north is a security door.  Through the glass beside the door, you see the " +
				                         "crew quarters hub.");
			livQuartLocation.CreateUpDownPortals(null, centerOfShip);
			Location livingHubLocation =
				newRegion.CreateLocation("Crew Quarters Hub",
				                         "Yep, this is definitely the center of the crew area.  It smells like old " +
				                         "laundry, and the walls somehow feel dirty.  To the east and west are rows of bulkheads to each room.  " +
				                         "Where is everyone?");
			// Declared as DoorLock but built as DoorLockJanitor, which, unlike the engine lock, is
			// also given the mop along with the janitorial pass.
			DoorLock doorLocker = new DoorLockJanitor("door security panel", "a security panel",
			                                          "This is an interactive security panel, which presumably controls the " +
			                                          "security door.  It looks like there is a slot for using a security card.",
			                                          new string[] { "panel", "lock", "slot", "security panel", "door panel" }, true, null, janitorCard, mop);
			// The door needs the lock in its constructor, and the lock's Door is set right after,
			// so the two refer to each other.
			Door doorSecure = new Door("security door", "a security door",
			                           "This is a thick steel door designed to keep people out, but " +
			                           "it is now open.",
			                           "This is a thick steel door designed to keep people out, and " +
			                           "it is now closed.",
			                           new string[] { "door", "security door" },
			                           livQuartLocation, livingHubLocation, false, "Door", "Door", doorLocker);
			// Set after the door exists, since the door could not be built without the lock.
			doorLocker.Door = doorSecure;
			// The panel is placed in the hallway, the side the player arrives from.
			livQuartLocation.AddActor(doorLocker);
			// Locked from the start, so the crew quarters stay shut until the lock is used.
			doorSecure.IsLocked = true;
			// the normal commands won't be enough
			livQuartLocation.Rules.Add(RuleBuilder.BuildRules(new CmdCardUse()));

			
			// Three west rows lead in turn to the doctor's room, which lies south of the third
			// west row.
			Location livingWestRow1 =
				newRegion.CreateLocation("Crew Quarters West Row 1",
				                         "This is the first row of rooms in the crew quarters West wing.  " +
				                         "You don't recognize any of the names on the doors and they are all closed.");
			Location livingWestRow2 =
				newRegion.CreateLocation("Crew Quarters West Row 2",
				                         "This is the second row of rooms in the crew quarters West wing.  " +
				                         "You don't recognize any of the names on the doors and they are all closed.");
			Location livingWestRow3 =
				newRegion.CreateLocation("Crew Quarters West Row 3",
				                         "This is the third row of rooms in the crew quarters West wing.  " +
				                         "You spot one room in particular that peaks your interest to the " +
				                         "south; the nameplate reads 'Doctor Edwin Jones', a man you remember " +
				                         "you spent some time getting to know at Alpha One.");
			// A dead end whose only exit is north to West Row 3; it holds the note, the bed and
			// the crystal.
			Location livingDoctorQ =
				newRegion.CreateLocation("Doctor Jones' crew quarters", "This is the room of Doctor Jones.  Everything is a mess, just as he was " +
				                         "when you knew him, and his bed is covered in clothes.");
			// The note scores 8.
			livingDoctorQ.AddActor(new ActorReadable("note", "a handwritten note", "This is a handwritten note by Doctor Edwin Jones.", new string[] {"note", "paper", "handwritten note"}, true, true,
			                                         "To whomever reads this: I don't have much time, but I wanted to let you know that those of us that " +
			                                         "survived the cryo-sleep failure are leaving in the escape pods now.  Two crewmen are missing completely, and " +
			                                         "it is terrible to leave without finding them, but we cannot spare any more time searching.  God bless their souls.  " +
			                                         "The Dordeno is headed for a star, and will soon collide with it;  the captain is dead and " +
			                                         "the engine controls will not work without the core memory stick which has been foolishly lost;  " +
			                                         "on top of this, the cryo-sleep machinery is not reset.  I am the only engineer left who can " +
			                                         "fix it, but there is not enough time to make the course change without the original memory stick.  " +
			                                         "The program on the stick would take the Dordeno to New Earth.  If any human reads this, maybe you can " +
			                                         "find the stick in time and get back to cryo-sleep.  I am so sorry.  We leave now.") {ScoreValue = 8});
			// The crystal is both in the room's actor list and set as the bed's search object
			// below.
			livingDoctorQ.AddActor(plugin);
			plugin.ScoreValue = 10;
			SimpleActor doctorsBed = new SimpleActor("bed", "a bed",
			                                         "This is Edwin's bed.  It's a total mess, anything could be hiding in it.",
			                                         new string[] {"bed", "sheets", "under bed"}, true, false);
			doctorsBed.SearchObject = plugin;
			livingDoctorQ.AddActor(doctorsBed);
			
			// The east rows form a chain with no side rooms: east from the hub through rows 1 to
			// 3.
			Location livingEastRow1 =
				newRegion.CreateLocation("Crew Quarters East Row 1",
				                         "This is the first row of rooms in the crew quarters East wing.  " +
				                         "You don't recognize any of the names on the doors and they are all closed.");
			Location livingEastRow2 =
				newRegion.CreateLocation("Crew Quarters East Row 2",
				                         "This is the second row of rooms in the crew quarters East wing.  " +
				                         "You don't recognize any of the names on the doors and they are all closed.");
			Location livingEastRow3 =
				newRegion.CreateLocation("Crew Quarters East Row 3",
				                         "This is the third row of rooms in the crew quarters East wing.  " +
				                         "You don't recognize any of the names on the doors and they are all closed.");

			// The hub's exits go east to East Row 1 and west to West Row 1; the way back through
			// the security door is handled by the Door itself.
			livingHubLocation.CreateStandardPortals(null,livingEastRow1,null,livingWestRow1);
			livingWestRow1.CreateStandardPortals(null,livingHubLocation,null,livingWestRow2);
			livingWestRow2.CreateStandardPortals(null,livingWestRow1,null,livingWestRow3);
			// West Row 3 is the only row with a south exit, to the doctor's room.
			livingWestRow3.CreateStandardPortals(null,livingWestRow2,livingDoctorQ,null);
			livingDoctorQ.CreateStandardPortals(livingWestRow3,null,null,null);
			livingEastRow1.CreateStandardPortals(null,livingEastRow2,null,livingHubLocation);
			livingEastRow2.CreateStandardPortals(null,livingEastRow3,null,livingEastRow1);
			// East Row 3 is the end of the east chain; its only exit is west.
			livingEastRow3.CreateStandardPortals(null,null,null,livingEastRow2);
			// Returns the hallway, which the hub links to with its up portal.
			return livQuartLocation;
		}
		
		/// <summary>
		/// Constructs Engine room with start event for engine.
		/// </summary>
		/// <param name="newRegion"></param>
		/// <param name="centerOfShip"></param>
		/// <param name="securityCard"></param>
		/// <param name="memoryStick"></param>
		/// <param name="memoryLocation"></param>
		/// <returns></returns>
		Location CreateEngine(Region newRegion, Location centerOfShip, SimpleActor securityCard, out Actor memoryStick, out Location memoryLocation)
		{
			// The hallway's only plain exit is north to the hub; the engine room is reached only
			// through the security door built below.
			Location engineHallLocation =
				newRegion.CreateLocation("Engineering hallway", "This is a hallway that apparently leads to Engineering, to the south and back to the central hub to the north.");
			engineHallLocation.CreateStandardPortals(centerOfShip,null,null,null);

			Location engineRoomLocation =
				newRegion.CreateLocation("Engine Room",
				                         "The hum of the engines permeates the room from behind the 20cm thick " +
				                         "lexan-lead viewing area at the south wall.  There are computers from wall to wall, " +
				                         "ensuring the health of the engines.");
			// A plain DoorLock whose key is the card passed in from the OctavianActor in the
			// medical lab.
			DoorLock doorLocker = new DoorLock("door security panel", "a security panel",
			                                          "This is an interactive security panel, which presumably controls the " +
			                                          "security door.  It looks like there is a slot for using a security card.",
			                                          new string[] { "panel", "lock", "slot", "security panel", "door panel" }, true, null, securityCard);
			// Built the same way as the crew-quarters door, with the lock passed in and the link
			// back set just after.
			Door doorSecure = new Door("security door", "a security door",
			                           "This is a thick steel door designed to keep people out, but " +
			                           "it is now open.",
			                           "This is a thick steel door designed to keep people out, and " +
			                           "it is now closed.",
			                           new string[] { "door", "security door" },
			                           engineHallLocation, engineRoomLocation, false, "Door", "Door", doorLocker);
			// Completes the two-way link between lock and door, as in CreateLivingArea.
			doorLocker.Door = doorSecure;
			engineHallLocation.AddActor(doorLocker);
			// Starts locked, so the engine room stays shut until the card is used.
			doorSecure.IsLocked = true;
			// the normal commands won't be enough
			engineHallLocation.Rules.Add(RuleBuilder.BuildRules(new CmdCardUse()));
			
			// Stored in mEngineConsole; its text tells the player the stick is out of reach for a
			// person.
			ActorDescribe engineComputers =
				new ActorDescribe("computers", "a bank of computers",
				                  "The computers run up and down both walls, with a deep shelf underneath them.  The engines seem " +
				                  "to be running properly.  Underneath the shelf, you notice a memory stick hiding in a deep corner of " +
				                  "the shelf.  Only a small animal could get that.", new string[] { "computers", "walls", "room", "engine" });
			engineRoomLocation.AddActor(engineComputers);
			mEngineConsole = engineComputers;
			// The stick is added to the engine room, set as the plug the engine socket expects,
			// and returned to ConstructWorld for the CatActor.
			ActorPlugin stick = new ActorPlugin("memory stick", "a memory stick", "This memory stick is labelled 'New Course for Engines - DJ'.", new string[] { "stick", "memory stick", "memory" }, false, false);
			engineRoomLocation.AddActor(stick);
			// The stick passed here is the same object the socket will accept.
			ActorSocket engines =
				new ActorSocket("engine control", "an engine control panel",
				                "This control panel seems to control engine function, and has a memory stick " +
				                "reader for taking commands.  It would be great to have a stick with new " +
				                "commands for the computer, maybe you could divert the ship.",
				                new string[] {"panel", "engine control", "controls", "reader", "slot"},
				                true, false, stick);
			engineRoomLocation.AddActor(engines);
			// Stored in mEngineDesc for access after construction.
			mEngineDesc = engines;
			// Both out parameters must be assigned before the method returns; ConstructWorld gives
			// them to the CatActor.
			memoryStick = stick;
			memoryLocation = engineRoomLocation;
			// The same memory-use rule as the Command Center, where the other ActorSocket sits.
			engineRoomLocation.Rules.Add(RuleBuilder.BuildRules(new CmdMemoryUse()));
			// Returns the hallway, the room the hub links to on its south side.
			return engineHallLocation;
		}
	}
}
