/*
 * Registers a long table of assets by key in one pass. Execute calls RegisterResource on
 * Singleton<ResourceManager>.instance once per key, each time passing a key, a path string and a
 * boolean flag. It then calls Prewarm and finally reports SUCCESS through _CommandDone. Most keys
 * are ResourceName constants, numbered families get an underscore and an index appended inside
 * loops, a few are built from WorldType values or suffix strings, and eight are plain string
 * literals. The order is all registrations, then Prewarm, then _CommandDone, and an exception from
 * any call leaves the rest of Execute unrun and skips the completion call.
 */
using UnityEngine;

/// <summary>
/// A command whose only work is Execute. It holds no fields, so running Execute a second time
/// repeats every registration with the same keys and paths. How a repeated key is treated is up to
/// the ResourceManager, not this class.
/// </summary>
public class InitResourcesCommand : AbstractCommand {

	/// <summary>
	/// Passes null for both base constructor arguments. Execute reads neither of them, so the
	/// command needs no input to run.
	/// </summary>
	public InitResourcesCommand ():base(null,null){

	}

	#region implemented abstract members of AbstractCommand
	/// <summary>
	/// Runs straight through, with no branching outside the index loops. Each block below pairs one
	/// family of keys with paths, the loops build numbered keys, Prewarm is called after the last
	/// registration, and _CommandDone(SUCCESS, null) is the final statement. Completion is
	/// therefore signalled only after every key in the method has been passed to RegisterResource.
	/// A throw from RegisterResource or Prewarm propagates out of Execute, and _CommandDone is
	/// never reached.
	/// </summary>
	public override void Execute ()
	{
		//Bricks
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O, "Game/Bricks/BrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T, "Game/Bricks/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J, "Game/Bricks/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L, "Game/Bricks/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S, "Game/Bricks/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z, "Game/Bricks/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I, "Game/Bricks/BrickI",false);
		
		// The three mystery bricks, numbered 01 to 03, live under Game/Magic/MysteryBricks rather
		// than Game/Bricks. The same 01 to 03 numbering recurs in the Default, Petrified, Ice,
		// Petrified Ice, Ivy, edge-decoration, front-decoration and no-rotate blocks, so a mystery
		// index means the same slot in all of those families.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01, "Game/Magic/MysteryBricks/MysteryBrick01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02, "Game/Magic/MysteryBricks/MysteryBrick02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03, "Game/Magic/MysteryBricks/MysteryBrick03",false);
		

		//Default Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickO",false);
		// Default pack keys carry the _DEFAULT_PACK suffix, and their paths sit under
		// BrickPack/Default. Each call pairs its key with its own path, so a typo in either half
		// mismatches only that one shape and leaves the others intact.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/BrickI",false);
		// The default pack also supplies its own three mystery bricks in the same folder. The
		// themed packs further down (Christmas through Halloween) register shapes and previews but
		// no mystery bricks.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/MysteryBrick01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/MysteryBrick02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_DEFAULT_PACK, "Game/Bricks/BrickPack/Default/MysteryBrick03",false);

		// Default-pack preview keys point directly into UI/NextBrickIcons, while every other pack
		// that has previews uses a subfolder named after the pack. Preview blocks list the shapes
		// I, J, L, O, S, T, Z, a different order from the brick lines. Each key is tied to its
		// path by its own call, not by position.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_DEFAULT_PACK_PREVIEW, "UI/NextBrickIcons/NextBrickZ",false);

		//Petrified Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickO",false);
		// Petrified pack keys end in _PETRIFIED_PACK and use BrickPack/Petrified. Neither this
		// pack nor the Petrified desert, Ice or Petrified Ice blocks below registers any _PREVIEW
		// key.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/BrickI",false);
		
		// Petrified mystery bricks, numbered 01 to 03 like the base set and kept in the same
		// folder as the petrified shapes.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/MysteryBrick01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/MysteryBrick02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_PETRIFIED_PACK, "Game/Bricks/BrickPack/Petrified/MysteryBrick03",false);
		
		
		//Petrified Puzzle Pack (old petrified brick)
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickO",false);
		// These keys say PETRIFIED_DESERT while the folder is BrickPack/PetrifiedPuzzle, so a
		// search by either name alone finds only half of the mapping. This variant has the seven
		// shapes but no mystery bricks.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_PETRIFIED_DESERT_PACK, "Game/Bricks/BrickPack/PetrifiedPuzzle/BrickI",false);

		//Ice Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_ICE_PACK, "Game/Bricks/BrickPack/Ice/MysteryBrick01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_ICE_PACK, "Game/Bricks/BrickPack/Ice/MysteryBrick02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_ICE_PACK, "Game/Bricks/BrickPack/Ice/MysteryBrick03",false);

		//Petrified Ice Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickO",false);
		// Petrified Ice combines the full seven shapes with the three mystery bricks, all under
		// BrickPack/PetrifiedIce.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/BrickI",false);

		// The mystery entries sit in the same folder as this pack's shapes. In the base set they
		// live apart, under Game/Magic.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/MysteryBrick01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/MysteryBrick02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_PETRIFIED_ICE_PACK, "Game/Bricks/BrickPack/PetrifiedIce/MysteryBrick03",false);

		//Christmas Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickO",false);
		// Christmas pack: seven shapes plus seven previews and no mystery bricks. Candy, Diamond,
		// Hologram, Galaxy, Spring and Halloween repeat this layout, with Galaxy adding one extra
		// entry.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_CHRISTMAS_PACK, "Game/Bricks/BrickPack/Christmas/BrickI",false);

		// Christmas previews live under UI/NextBrickIcons/Christmas and keep the NextBrick prefix.
		// For the same shape, the preview file is NextBrickX while the in-game file is BrickX.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_CHRISTMAS_PACK_PREVIEW, "UI/NextBrickIcons/Christmas/NextBrickZ",false);

		//Candy Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickO",false);
		// Candy pack shapes, keyed with _CANDY_PACK and stored under BrickPack/Candy.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_CANDY_PACK, "Game/Bricks/BrickPack/Candy/BrickI",false);

		// Candy previews under UI/NextBrickIcons/Candy, listed in the I-to-Z order that every
		// preview block uses.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_CANDY_PACK_PREVIEW, "UI/NextBrickIcons/Candy/NextBrickZ",false);

		//Diamond Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickO",false);
		// Diamond pack. Here the folder name matches the key suffix, unlike the Spring and
		// Petrified desert blocks, where the two differ.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_DIAMOND_PACK, "Game/Bricks/BrickPack/Diamond/BrickI",false);

		// Diamond previews under UI/NextBrickIcons/Diamond, one per shape.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_DIAMOND_PACK_PREVIEW, "UI/NextBrickIcons/Diamond/NextBrickZ",false);

		//Hologram Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickO",false);
		// Hologram pack shapes under BrickPack/Hologram, keyed _HOLOGRAM_PACK.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_HOLOGRAM_PACK, "Game/Bricks/BrickPack/Hologram/BrickI",false);

		// Hologram previews under UI/NextBrickIcons/Hologram.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_HOLOGRAM_PACK_PREVIEW, "UI/NextBrickIcons/Hologram/NextBrickZ",false);

		//Galaxy Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickO", false);
		// The Galaxy lines write the flag as ", false" with a space. This is formatting only; the
		// arguments are the same kind as in the other packs.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickT", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickJ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickL", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickS", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickZ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_GALAXY_PACK, "Game/Bricks/BrickPack/Galaxy/BrickI", false);
		// Galaxy-only entry: BRICK_PACK_GALAXY points to a file named Galaxy inside the pack
		// folder and is registered alongside the shapes. No other pack block has a matching
		// pack-level key.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_PACK_GALAXY, "Game/Bricks/BrickPack/Galaxy/Galaxy", false);

		// Galaxy previews under UI/NextBrickIcons/Galaxy.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickI", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickJ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickL", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickO", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickS", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickT", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_GALAXY_PACK_PREVIEW, "UI/NextBrickIcons/Galaxy/NextBrickZ", false);

		//Spring Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickO",false);
		// Spring pack keys end in _SPRING_PACK but point into the Easter folder. The Easter grass
		// and decoration loops and the SPRING_PACK select literal further down use Easter paths as
		// well.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_SPRING_PACK, "Game/Bricks/BrickPack/Easter/BrickI",false);

		// Spring previews come from UI/NextBrickIcons/Easter, keeping the same key-versus-folder
		// naming split as the shapes.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_SPRING_PACK_PREVIEW, "UI/NextBrickIcons/Easter/NextBrickZ",false);

		//Halloween Pack
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickO",false);
		// Halloween pack shapes under BrickPack/Halloween. Its decoration pieces are registered
		// separately by the halloween decor loop further down.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickZ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_HALLOWEEN_PACK, "Game/Bricks/BrickPack/Halloween/BrickI",false);

		// Halloween previews under UI/NextBrickIcons/Halloween.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickJ",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickS",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_HALLOWEEN_PACK_PREVIEW, "UI/NextBrickIcons/Halloween/NextBrickZ",false);

		//Ivy Bricks
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_IVY, "Game/Magic/Ivy/IvyO", false);
		// Ivy variants of the seven shapes live under Game/Magic/Ivy. Their files are named IvyO
		// to IvyI instead of BrickO to BrickI, and their keys use an _IVY suffix with no _PACK.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_IVY, "Game/Magic/Ivy/IvyT", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_IVY, "Game/Magic/Ivy/IvyJ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_IVY, "Game/Magic/Ivy/IvyL", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_IVY, "Game/Magic/Ivy/IvyS", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_IVY, "Game/Magic/Ivy/IvyZ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_IVY, "Game/Magic/Ivy/IvyI", false);
		
		// Ivy mystery files are IvyMysteryBrick01 to 03, in the same folder as the ivy shapes.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_IVY, "Game/Magic/Ivy/IvyMysteryBrick01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_IVY, "Game/Magic/Ivy/IvyMysteryBrick02", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_IVY, "Game/Magic/Ivy/IvyMysteryBrick03", false);

		//Brick Decorations
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickOEdgeDecorationContainer", false);
		// One edge-decoration container per shape and per mystery brick. The file name is the
		// brick name plus EdgeDecorationContainer; for example, key
		// BRICK_T_EDGE_DECORATION_CONTAINER maps to BrickTEdgeDecorationContainer.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickTEdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickJEdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickLEdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickSEdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickZEdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/BrickIEdgeDecorationContainer", false);
		
		// Mystery-brick edge containers follow the same naming, for example
		// MysteryBrick02EdgeDecorationContainer for index 02.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/MysteryBrick01EdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/MysteryBrick02EdgeDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_EDGE_DECORATION_CONTAINER, "Game/Bricks/EdgeDecoration/MysteryBrick03EdgeDecorationContainer", false);

		//Brick Decorations
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickOFrontDecorationContainer", false);
		// Front decorations mirror the edge block one for one: the same seven shapes and three
		// mystery bricks, with FrontDecoration in both the folder and the file name.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickTFrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickJFrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickLFrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickSFrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickZFrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/BrickIFrontDecorationContainer", false);
		
		// Mystery front containers, numbered 01 to 03 like every other mystery family.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/MysteryBrick01FrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/MysteryBrick02FrontDecorationContainer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_FRONT_DECORATION_CONTAINER, "Game/Bricks/FrontDecoration/MysteryBrick03FrontDecorationContainer", false);

		//No Rotate Bricks
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_I_NO_ROTATE, "Game/Magic/NoRotate/NoRotateI", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_J_NO_ROTATE, "Game/Magic/NoRotate/NoRotateJ", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_L_NO_ROTATE, "Game/Magic/NoRotate/NoRotateL", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_O_NO_ROTATE, "Game/Magic/NoRotate/NoRotateO", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_S_NO_ROTATE, "Game/Magic/NoRotate/NoRotateS", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_T_NO_ROTATE, "Game/Magic/NoRotate/NoRotateT", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_Z_NO_ROTATE, "Game/Magic/NoRotate/NoRotateZ", false);
		// No-rotate mystery files are named NoRotateMystery01 to 03, without the Brick word used
		// by the other mystery file names.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_01_NO_ROTATE, "Game/Magic/NoRotate/NoRotateMystery01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_02_NO_ROTATE, "Game/Magic/NoRotate/NoRotateMystery02", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_MYSTERY_03_NO_ROTATE, "Game/Magic/NoRotate/NoRotateMystery03", false);

		//balloon Bricks
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BALLOON, "Game/Magic/Slow/Balloon", false);
		// The balloon and its string both come from Game/Magic/Slow. BALLOON_ORB, registered
		// further down, lives separately under Game/Magic/Orb.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BALLOON_STRING, "Game/Magic/Slow/balloonString", false);

		//Trail Container
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TRAIL,"Game/Bricks/TrailContainer",false);

		
		//Petrify
		for(int i=0;i<7;i++){
			// The loop runs i from 0 to 6, so keys are ResourceName.GRASS followed by _0 to _6.
			// Paths put i+1 after a literal 0, giving Grass01 to Grass07, so lookups use the
			// zero-based suffix even though the files are one-based. The fixed 0 prefix yields
			// two-digit names only while i+1 stays below 10.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GRASS+"_"+i,"Game/Magic/Petrify/Grass0"+(i+1).ToString(),false);
		}

		// Three moss keys, _0 to _2, from the Petrify folder. The Mist loop further down continues
		// the same MOSS key family from _3.
		for(int i=0;i<3;i++){
			// Example: i = 2 gives the key MOSS plus _2 and the path Game/Magic/Petrify/Moss03.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MOSS+"_"+i,"Game/Magic/Petrify/Moss0"+(i+1).ToString(),false);
		}

		// Desert moss has its own MOSS_DESERT key with indexes 0 to 2, so it does not collide with
		// the plain MOSS indexes.
		for(int i=0;i<3;i++){
			// Example: i = 0 gives MOSS_DESERT plus _0 and MossDesert01, in the same Petrify
			// folder as the plain moss files.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MOSS_DESERT+"_"+i,"Game/Magic/Petrify/MossDesert0"+(i+1).ToString(),false);
		}

		//Christmas petrification
		for(int i=0;i<3;i++){
			// Snow pieces for the Christmas look: SNOW plus _0 to _2 map to Snow01 to Snow03
			// inside BrickPack/Christmas, the same three-entry range as the moss loops.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SNOW+"_"+i,"Game/Bricks/BrickPack/Christmas/Snow0"+(i+1).ToString(),false);
		}

		//Mist
		for(int i=3;i<9;i++){
			// Here i starts at 3, so keys are MOSS plus _3 to _8, and the paths subtract 2 to get
			// Moss01 to Moss06 from Game/Magic/Grass. Starting at 3 keeps these keys clear of the
			// _0 to _2 already taken by the Petrify moss loop, so a change to either range must
			// keep the two index sets disjoint. Example: i = 3 gives suffix _3 and Moss01, and i =
			// 8 gives _8 and Moss06. Both folders contain files named Moss01 to Moss03; only the
			// folder tells them apart.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MOSS+"_"+(i).ToString(),"Game/Magic/Grass/Moss0"+(i-2).ToString(),false);
		}
		
		// Large grass loop: six keys.
		for(int i=0;i<6;i++){
			// GRASS_LARGE plus _0 to _5 map to GrassLarge01 to GrassLarge06 under
			// Game/Magic/Grass, using the same i+1 and literal-0 naming as the other loops.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GRASS_LARGE+"_"+i,"Game/Magic/Grass/GrassLarge0"+(i+1).ToString(),false);
		}

		// easter grass
		for (int i = 0; i < 3; i++) 
		{
			// Easter grass: EASTER_GRASS plus _0 to _2 map to EasterGrass01 to 03 in the Easter
			// pack folder.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EASTER_GRASS+"_"+i, "Game/Bricks/BrickPack/Easter/EasterGrass0"+(i+1).ToString(), false);	
		}

		// One loop fills sixteen EASTER_DECORATION keys from two file families. Eggs take indexes
		// 0 to 7 and flowers take 8 to 15, so the combined span 0 to 15 has no gaps and no
		// overlaps.
		for (int i = 0; i < 8; i++) 
		{
			// Egg half: i = 0 gives suffix _0 and EasterDecorationEgg01, and i = 7 gives _7 and
			// EasterDecorationEgg08.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EASTER_DECORATION+"_"+i, "Game/Bricks/BrickPack/Easter/EasterDecorationEgg0"+(i+1).ToString(), false);
			// Offsetting by 8 places the flower keys after the egg keys: i = 0 gives suffix _8 and
			// EasterDecorationFlower01, and i = 7 gives _15 and EasterDecorationFlower08. The 8
			// must equal the loop count; a smaller offset would overlap the egg keys and a larger
			// one would leave a gap.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EASTER_DECORATION+"_" + (8 + i), "Game/Bricks/BrickPack/Easter/EasterDecorationFlower0" + (i + 1).ToString(), false);	

		}

		// halloween decor
		for (int i = 0; i < 4; i++) 
		{
			// Four Halloween decorations: HALLOWEEN_DECORATION plus _0 to _3, mapped to
			// HalloweenDecoration01 to 04 inside the Halloween pack folder.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HALLOWEEN_DECORATION+"_" + i, "Game/Bricks/BrickPack/Halloween/HalloweenDecoration0"+(i+1).ToString(), false);	
		}

		//Guide
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_GUIDE,"Game/BrickGuide",false);

		//Particles
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_IMPACT_DUST,"Game/Particles/BrickImpactDust",true);
		// BRICK_IMPACT_DUST, on the line above, passes true as the third argument, while this
		// entry and GRAVEL pass false. Most registrations in this method pass false, so the few
		// true entries stand out.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOWER_MOVE_UP_PARTICLE,"Game/Particles/FloorMoveUp",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GRAVEL,"Game/Particles/GravelParticle",false);
		
		//Messages
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNTDOWN_MESSAGE,"UI/State/Game/General/CountdownMessage",false);
		// The race win countdown and the puzzle count text both load a file named CountMessage,
		// from different folders, so only the folder separates the two.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIN_COUNTDOWN_RACE,"UI/State/Game/RaceCountdownMessage/CountMessage",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_COUNT_TEXT,"UI/State/Game/PuzzleCountMessage/CountMessage",false);


		//Endles Mode
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_MODE_BUTTON_LB_P,"UI/State/Leaderboard/EndlessModePuzzleButton",false);
		// The leaderboard mode buttons end in P, S and R. Their paths are the EndlessMode Puzzle,
		// Survival and Race buttons, in that order starting from the line above.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_MODE_BUTTON_LB_S,"UI/State/Leaderboard/EndlessModeSurvivalButton",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_MODE_BUTTON_LB_R,"UI/State/Leaderboard/EndlessModeRaceButton",false);
		// Leaderboard rows have two entries: LeaderboardEntry for ordinary rows and
		// LeaderboardEntryPlayer for the SELF key.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_ENTRY,"UI/State/Leaderboard/LeaderboardEntry",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_ENTRY_SELF,"UI/State/Leaderboard/LeaderboardEntryPlayer",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_SPINNER,"UI/State/Leaderboard/Spinner",false);
		// The previous and next buttons each come in three versions, keyed by the _PC, _XBOX and
		// _PLAYSTATION suffixes. Previous maps to ButtonLeft files and next to ButtonRight files.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_PREVIOUS_PC,"UI/State/Leaderboard/ButtonLeftPC",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_PREVIOUS_XBOX,"UI/State/Leaderboard/ButtonLeftXBox",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_PREVIOUS_PLAYSTATION,"UI/State/Leaderboard/ButtonLeftPlayStation",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_NEXT_PC,"UI/State/Leaderboard/ButtonRightPC",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_NEXT_XBOX,"UI/State/Leaderboard/ButtonRightXBox",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEADERBOARD_BUTTON_NEXT_PLAYSTATION,"UI/State/Leaderboard/ButtonRightPlayStation",false);

		//Mode select
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_PANEL, "UI/State/ModeSelect/SelectionPanel",false);
		// Mode items are numbered files: 01 race, 02 survival, 03 puzzle, 04 any. The key name,
		// not the number, says which mode each file serves, so renumbering the files means
		// changing these paths to match.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_MODE_ITEM_RACE, "UI/State/ModeSelect/ModeItem01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_MODE_ITEM_SURVIVAL, "UI/State/ModeSelect/ModeItem02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_MODE_ITEM_PUZZLE, "UI/State/ModeSelect/ModeItem03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_MODE_ITEM_ANY, "UI/State/ModeSelect/ModeItem04",false);

		// Difficulty items follow the same numbering scheme: 01 easy, 02 normal, 03 pro, 04 any.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_DIFFICULTY_ITEM_EASY, "UI/State/ModeSelect/DifficultyItem01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_DIFFICULTY_ITEM_NORMAL, "UI/State/ModeSelect/DifficultyItem02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_DIFFICULTY_ITEM_PRO, "UI/State/ModeSelect/DifficultyItem03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_DIFFICULTY_ITEM_ANY, "UI/State/ModeSelect/DifficultyItem04",false);

		// Cup items: 01 quick match, 02 tiny, 03 big, 04 super.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_CUP_ITEM_QUICK_MATCH, "UI/State/ModeSelect/CupItem01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_CUP_ITEM_TINY, "UI/State/ModeSelect/CupItem02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_CUP_ITEM_BIG, "UI/State/ModeSelect/CupItem03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_SELECT_CUP_ITEM_SUPER, "UI/State/ModeSelect/CupItem04",false);

		// Character select
		for(int i=0;i<14;i++)
		{
			// Fourteen character items, CHARACTER_SELECT_ITEM plus _0 to _13. ToString("00") pads
			// i+1 to two digits, so i = 0 gives Character01 and i = 13 gives Character14 without a
			// literal 0 prefix. Fourteen is also the count of WIZARD_ and BEAM_ indexes registered
			// further down.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CHARACTER_SELECT_ITEM+"_"+i, "UI/State/PlayerSelect/Character" + (i+1).ToString("00"), false);			
		}

		// These eight keys are literal strings, not ResourceName constants, with a double
		// underscore between SELECT_ITEM and the pack name, so any lookup has to produce exactly
		// these characters. They cover Default, Diamond, Hologram, Candy, Galaxy, Christmas,
		// Spring and Halloween, the same packs that have preview icons, and the SPRING_PACK key
		// again points to an Easter path.
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__DEFAULT_PACK", "UI/State/PlayerSelect/BrickPacks/Default", false);			
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__DIAMOND_PACK", "UI/State/PlayerSelect/BrickPacks/Diamond", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__HOLOGRAM_PACK", "UI/State/PlayerSelect/BrickPacks/Hologram", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__CANDY_PACK", "UI/State/PlayerSelect/BrickPacks/Candy", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__GALAXY_PACK", "UI/State/PlayerSelect/BrickPacks/Galaxy", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__CHRISTMAS_PACK", "UI/State/PlayerSelect/BrickPacks/Christmas", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__SPRING_PACK", "UI/State/PlayerSelect/BrickPacks/Easter", false);
		Singleton<ResourceManager>.instance.RegisterResource("BRICK_PACK_SELECT_ITEM__HALLOWEEN_PACK", "UI/State/PlayerSelect/BrickPacks/Halloween", false);

		// Single Player Select button
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SINGLE_PLAYER_SELECT_BUTTON, "UI/State/OnlinePlayerSelect/SinglePlayerSelectButton", false);
		// Single-player select buttons come in plain, Cup and Endless variants, all in the
		// OnlinePlayerSelect folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SINGLE_PLAYER_SELECT_BUTTON_CUP, "UI/State/OnlinePlayerSelect/SinglePlayerSelectButtonCup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SINGLE_PLAYER_SELECT_BUTTON_ENDLESS, "UI/State/OnlinePlayerSelect/SinglePlayerSelectButtonEndless", false);

		// Rank info shares the OnlinePlayerSelect folder with the select buttons.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_RANK_INFO, "UI/State/OnlinePlayerSelect/LevelRankInfo", false);

		//Floors
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_RACE,"Game/Floors/House01WaterRipple",false);
		// The race floor has normal and Endless versions of the same water-ripple house.
		// FLOOR_AUTO_BUILD further down is a third version of that house.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_RACE_ENDLESS,"Game/Floors/House01WaterRippleEndless",false);

		// Puzzle floor layouts follow, one key per layout file under Game/Floors, most named
		// HousePuzzle plus the layout name.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_FILLER_01,"Game/Floors/HousePuzzleFiller01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_HARD,"Game/Floors/HousePuzzleHard",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_NO_ROTATE,"Game/Floors/HousePuzzleNoRotate",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_LONG_I,"Game/Floors/HousePuzzleLongI",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_BAK,"Game/Floors/HousePuzzleBak",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_LOCKS,"Game/Floors/HousePuzzleLocks",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_LEVEL01,"Game/Floors/HousePuzzleLevel01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_LARGE_INTRO,"Game/Floors/HousePuzzleLargeIntro",false);
		// The nudge and overhang tutorial floors drop the Puzzle word from their file names
		// (HouseNudgeTutorial, HouseOverhangTutorial), although the nudge key keeps the
		// FLOOR_PUZZLE prefix.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_NUDGE_TUTORIAL,"Game/Floors/HouseNudgeTutorial",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_OVERHANG_TUTORIAL,"Game/Floors/HouseOverhangTutorial",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_OVERHANG_CHALLENGE,"Game/Floors/HouseOverhangChallenge",false);

		// Two overhang challenge variants whose file names keep underscores, _J and _J_I,
		// mirroring their key suffixes.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_OVERHANG_CHALLENGE_J, "Game/Floors/HouseOverhangChallenge_J",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_OVERHANG_CHALLENGE_J_I, "Game/Floors/HouseOverhangChallenge_J_I",false);

		// Auto-build floor: the race water-ripple house with an AutoBuild suffix.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_AUTO_BUILD,"Game/Floors/House01WaterRippleAutoBuild",false);

		// The LWS floor is House02, and its petrified-brick variant adds a PetrifiedBrick suffix.
		// FLOOR_PUZZLE and FLOOR_PUZZLE_PRO, just below, use FloorPuzzle file names instead of the
		// House prefix.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_LWS,"Game/Floors/House02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_LWS_PETRIFIED_BRICK,"Game/Floors/House02PetrifiedBrick",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE,"Game/Floors/FloorPuzzle",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO,"Game/Floors/FloorPuzzlePro",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_BASIC,"Game/Floors/HousePuzzleBasic",false);
		// The three basic puzzle pieces, 01 to 03. Each has a matching Bottom file registered
		// further down under a ..._FLOOR_PUZZLE_BOTTOM key.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_01,"Game/Floors/HousePuzzlePiece01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_02,"Game/Floors/HousePuzzlePiece02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_03,"Game/Floors/HousePuzzlePiece03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_CENTER,"Game/Floors/HousePuzzleProCenter",false);
		
		// Pro pieces 1 to 12 have unpadded key numbers (PIECE_1) but padded file numbers
		// (Piece01), and a Top piece ends the set. They are written out line by line rather than
		// looped.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_1,"Game/Floors/HousePuzzleProPiece01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_2,"Game/Floors/HousePuzzleProPiece02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_3,"Game/Floors/HousePuzzleProPiece03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_4,"Game/Floors/HousePuzzleProPiece04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_5,"Game/Floors/HousePuzzleProPiece05",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_6,"Game/Floors/HousePuzzleProPiece06",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_7,"Game/Floors/HousePuzzleProPiece07",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_8,"Game/Floors/HousePuzzleProPiece08",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_9,"Game/Floors/HousePuzzleProPiece09",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_10,"Game/Floors/HousePuzzleProPiece10",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_11,"Game/Floors/HousePuzzleProPiece11",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_12,"Game/Floors/HousePuzzleProPiece12",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PRO_PIECE_TOP,"Game/Floors/HousePuzzleProPieceTop",false);
		// Bottom parts for the three basic puzzle pieces, paired by number with
		// FLOOR_PUZZLE_PIECE_01 to 03 above.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_01_FLOOR_PUZZLE_BOTTOM,"Game/Floors/HousePuzzlePiece01Bottom",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_02_FLOOR_PUZZLE_BOTTOM,"Game/Floors/HousePuzzlePiece02Bottom",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_PIECE_03_FLOOR_PUZZLE_BOTTOM,"Game/Floors/HousePuzzlePiece03Bottom",false);
		// The spare unit floor is registered on its own, outside the piece sets.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_SPARE_UNIT,"Game/Floors/HousePuzzleSpareUnit",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_DOUBLE,"Game/Floors/HousePuzzleDouble",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_SOLID_BRICKS,"Game/Floors/HousePuzzleSolidBricks",false);
		// SOLID_BRICKS02 maps to HousePuzzleSolidBricks02 and sits next to the unnumbered
		// SOLID_BRICKS entry.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_SOLID_BRICKS02,"Game/Floors/HousePuzzleSolidBricks02",false);

		// The no-rotate-need floor has normal and Easy variants.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_NO_ROTATE_NEED,"Game/Floors/HousePuzzleNoRotateNeed",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_NO_ROTATE_NEED_EASY,"Game/Floors/HousePuzzleNoRotateNeedEasy",false);

		// Bridge floors: an unnumbered one and a 01 one.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_BRIDGE,"Game/Floors/HousePuzzleBridge",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_BRIDGE01,"Game/Floors/HousePuzzleBridge01",false);


		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_BLOCK,"Game/Floors/HousePuzzleBlock",false);
		

		// Unlike the other loops, this one is one-based: i runs from 1 to 8, so keys are
		// FLOOR_PUZZLE_ENDLESS_PIECE plus _1 to _8, with no _0. A lookup that starts counting at
		// zero would ask for an _0 key that is never registered.
		for (int i = 1; i <= 8; i++) 
		{
			// The path appends i directly after a literal 0, so i = 8 gives
			// PuzzleEndlessTowerPiece08. An index of 10 or more would produce three digits, such
			// as 010.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FLOOR_PUZZLE_ENDLESS_PIECE+"_"+i, "Game/Floors/PuzzleEndless/PuzzleEndlessTowerPiece0" + i, false);
		}

		// Enemy Towers
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_01,"Game/Floors/Race/EnemyTowerLevel01",false);
		// Thirteen enemy tower levels, 01 to 13, written out one per line in Game/Floors/Race,
		// with key numbers matching file numbers one for one.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_02,"Game/Floors/Race/EnemyTowerLevel02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_03,"Game/Floors/Race/EnemyTowerLevel03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_04,"Game/Floors/Race/EnemyTowerLevel04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_05,"Game/Floors/Race/EnemyTowerLevel05",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_06,"Game/Floors/Race/EnemyTowerLevel06",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_07,"Game/Floors/Race/EnemyTowerLevel07",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_08,"Game/Floors/Race/EnemyTowerLevel08",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_09,"Game/Floors/Race/EnemyTowerLevel09",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_10,"Game/Floors/Race/EnemyTowerLevel10",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_11,"Game/Floors/Race/EnemyTowerLevel11",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_12,"Game/Floors/Race/EnemyTowerLevel12",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENEMY_TOWER_LEVEL_13,"Game/Floors/Race/EnemyTowerLevel13",false);
		
		//Roofs
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ROOF_01,"Game/Roofs/Roof01",false);
		// Two roofs, keyed by number, each mapped to the Roof file with the same number.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ROOF_02,"Game/Roofs/Roof02",false);

		//Tower pieces
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOWER_PIECE_LEFT_01,"Game/Magic/TowerPieces/TowerPieceL01",false);
		// Tower pieces come in left and right pairs, L01/R01 and L02/R02, keyed TOWER_PIECE_LEFT
		// or RIGHT with the same number.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOWER_PIECE_RIGHT_01,"Game/Magic/TowerPieces/TowerPieceR01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOWER_PIECE_LEFT_02,"Game/Magic/TowerPieces/TowerPieceL02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOWER_PIECE_RIGHT_02,"Game/Magic/TowerPieces/TowerPieceR02",false);
		
		//Background
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BACKGROUND_GRADIENT,"Game/Background/BackgroundGradient",false);
		// The overlay gradient is a separate file from the background gradient, in the same
		// folder. The endless clouds and WIND point into the Race background folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.OVERLAY_GRADIENT,"Game/Background/BackgroundOverlayGradient",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BACKGROUND_CLOUDS_ENDLESS,"Game/Background/Race/Clouds/BackgroundCloudsEndless",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIND, "Game/Background/Race/WindZoneRacePro", false);

		//Line Spell
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LINE_SPELL_CONTAINER,"Game/SpellContainerLine",false);
		// The line-spell piece and checkpoint flag pass true, while the container above them
		// passes false, so the three line-spell entries do not share one flag value.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LINE_SPELL_CONTAINER_PIECE,"Game/SpellContainerLinePiece", true);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LINE_SPELL_CHECKPOINT_FLAG,"Game/SpellContainerLineCheckpointFlag", true);

		//Brick lost effects
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_LOST_EFFECT,"Game/Particles/BrickLostMist", false);
		// Three brick-lost effects: the default mist, a smaller mist, and a desert version under
		// the _PUZZLE key.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_LOST_EFFECT_MIST,"Game/Particles/BrickLostMistSmall", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_LOST_EFFECT_PUZZLE,"Game/Particles/BrickLostDesert", false);
		
		// Splash particle
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SPLASH_PARTICLE,"Game/Particles/Splash", false);

		// Blinking cross
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BLINKING_CROSS,"UI/State/Game/HUD/LargeCross/LargeCross",false);

		//WizardHUd
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LAST_WIZARD_STANDING_HUD, "UI/LastWizardStandingHUD", false);
		// HUD roots for race and base follow the last-wizard-standing root, then the HudViews
		// parts and the spell-slot backgrounds.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_HUD, "UI/RaceHUD", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BASE_HUD, "UI/BaseHUD", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_BRICKS_VIEW, "UI/HudViews/BricksView", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_BRICKS_LEFT_VIEW, "UI/HudViews/BricksLeftView", false);
		// The bricks-view leaderboard has separate background and foreground entries.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND, "UI/HudViews/BricksViewLeaderboardBackground", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND, "UI/HudViews/BricksViewLeaderboardForeground", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_NEXT_BRICK_VIEW, "UI/HudViews/NextBrickView", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HUD_HIGHSCORE_VIEW, "UI/HudViews/HighscoreView", false);
		// These two keys point to UI/DarkSpellBG and UI/LightSpellBG. WIZARD_-prefixed keys with
		// the same base names further down point to different files under Game/WizardHUD/Spells,
		// and only the prefix keeps the two pairs of keys distinct.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BLACK_SPELL_SLOT_BG, "UI/DarkSpellBG", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WHITE_SPELL_SLOT_BG, "UI/LightSpellBG", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_HEART, "Game/WizardHUD/Heart", false);
		
		// Spell button indicators come in a light set and a dark set, each with _PC, _XBOX and
		// _PLAYSTATION variants, six entries in all.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_LIGHT_PC, "Game/WizardHUD/Buttons/SpellButtonIndicatorLightPC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_LIGHT_XBOX, "Game/WizardHUD/Buttons/SpellButtonIndicatorLightXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_LIGHT_PLAYSTATION, "Game/WizardHUD/Buttons/SpellButtonIndicatorLightPlayStation", false);
		
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_DARK_PC, "Game/WizardHUD/Buttons/SpellButtonIndicatorDarkPC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_DARK_XBOX, "Game/WizardHUD/Buttons/SpellButtonIndicatorDarkXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_BUTTON_DARK_PLAYSTATION, "Game/WizardHUD/Buttons/SpellButtonIndicatorDarkPlayStation", false);

		// Rank and spell icon background entries for the wizard HUD, both under Game/WizardHUD.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_HUD_RANK, "Game/WizardHUD/Rank", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SPELL_ICON_BG, "Game/WizardHUD/Spells/SpellIconBG", false);
		// Keys from here to the end of this block are ResourceName.WIZARD_ followed by a literal
		// name. The same WIZARD_ prefix later takes the numbers 0 to 13 for wizard bodies, so a
		// spell-icon suffix must never be a bare number, or it would share a key with a wizard.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"BLACK_SPELL_SLOT_BG", "Game/WizardHUD/Spells/DarkSpellBG", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"WHITE_SPELL_SLOT_BG", "Game/WizardHUD/Spells/LightSpellBG", false);
		// Spell icons: one per spell name, each file named after the spell plus Icon. The GHOST
		// key maps to GhostsIcon, with an s.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"BUBBLE_SPELL_ICON", "Game/WizardHUD/Spells/BubbleIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"LARGE_SPELL_ICON", "Game/WizardHUD/Spells/LargeIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"MINIBASE_SPELL_ICON", "Game/WizardHUD/Spells/MinibaseIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"MYSTERY_SPELL_ICON", "Game/WizardHUD/Spells/MysteryIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"PETRIFY_SPELL_ICON", "Game/WizardHUD/Spells/PetrifyIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"IVY_SPELL_ICON", "Game/WizardHUD/Spells/IvyIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"MIST_SPELL_ICON", "Game/WizardHUD/Spells/MistIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"SLOW_SPELL_ICON", "Game/WizardHUD/Spells/SlowIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"GRASSY_SPELL_ICON", "Game/WizardHUD/Spells/GrassyIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"AUTO_ROTATE_SPELL_ICON", "Game/WizardHUD/Spells/AutoRotateIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"FAST_SPELL_ICON", "Game/WizardHUD/Spells/FastIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"ICE_SPELL_ICON", "Game/WizardHUD/Spells/IceIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"AUTO_BUILD_SPELL_ICON", "Game/WizardHUD/Spells/AutoBuildIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"GHOST_SPELL_ICON", "Game/WizardHUD/Spells/GhostsIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"NO_ROTATE_SPELL_ICON", "Game/WizardHUD/Spells/NoRotateIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"EXTRA_LIFE_SPELL_ICON", "Game/WizardHUD/Spells/ExtraLifeIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"UNDO_SPELL_ICON", "Game/WizardHUD/Spells/UndoIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"SUPER_SPELL_ICON", "Game/WizardHUD/Spells/SuperIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+"SUPER_DUPER_SPELL_ICON", "Game/WizardHUD/Spells/SuperDuperIcon", false);
		
		
		// Bubble container
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE2_1, "Game/Magic/Bubble/bubble2_var1", false);
		// Bubbles come in sizes 2, 3 and 4, with three variants each, and keys BUBBLE2_1 to
		// BUBBLE4_3 map straight to the bubbleN_varM files. The pop particles further down cover
		// the same three sizes.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE2_2, "Game/Magic/Bubble/bubble2_var2", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE2_3, "Game/Magic/Bubble/bubble2_var3", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE3_1, "Game/Magic/Bubble/bubble3_var1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE3_2, "Game/Magic/Bubble/bubble3_var2", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE3_3, "Game/Magic/Bubble/bubble3_var3", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE4_1, "Game/Magic/Bubble/bubble4_var1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE4_2, "Game/Magic/Bubble/bubble4_var2", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE4_3, "Game/Magic/Bubble/bubble4_var3", false);

		// Ten small race clouds, cloud1 to cloud10, unpadded, unlike the zero-padded names the
		// loops build.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD1, "Game/Background/Race/Clouds/cloud1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD2, "Game/Background/Race/Clouds/cloud2", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD3, "Game/Background/Race/Clouds/cloud3", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD4, "Game/Background/Race/Clouds/cloud4", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD5, "Game/Background/Race/Clouds/cloud5", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD6, "Game/Background/Race/Clouds/cloud6", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD7, "Game/Background/Race/Clouds/cloud7", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD8, "Game/Background/Race/Clouds/cloud8", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD9, "Game/Background/Race/Clouds/cloud9", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_CLOUD10, "Game/Background/Race/Clouds/cloud10", false);
		// Large race clouds: one Pro version and two Endless versions.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PRO_RACE_CLOUD, "Game/Background/Race/Clouds/cloudLargePro", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_ENDLESS_CLOUD1, "Game/Background/Race/Clouds/cloudLargeEndless1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_ENDLESS_CLOUD2, "Game/Background/Race/Clouds/cloudLargeEndless2", false);
		// LWS clouds reuse the file names cloud1 to cloud10, in Game/Background/LWS/Clouds. Only
		// the folder separates them from the race clouds with the same names.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD1,"Game/Background/LWS/Clouds/cloud1",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD2,"Game/Background/LWS/Clouds/cloud2",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD3,"Game/Background/LWS/Clouds/cloud3",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD4,"Game/Background/LWS/Clouds/cloud4",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD5,"Game/Background/LWS/Clouds/cloud5",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD6,"Game/Background/LWS/Clouds/cloud6",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD7,"Game/Background/LWS/Clouds/cloud7",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD8,"Game/Background/LWS/Clouds/cloud8",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD9,"Game/Background/LWS/Clouds/cloud9",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_CLOUD10,"Game/Background/LWS/Clouds/cloud10",false);

		// Two large race clouds. The LWS block below registers large clouds with the same file
		// names in its own folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_LARGE_CLOUD1, "Game/Background/Race/Clouds/cloudLarge1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_LARGE_CLOUD2, "Game/Background/Race/Clouds/cloudLarge2", false);
		
		// The water surface has normal, Pro and Endless versions, followed by the waves and
		// lightning pieces from the same Water folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WATER, "Game/Background/Water/Water",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WATERPRO,"Game/Background/Water/WaterPro",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WATER_ENDLESS, "Game/Background/Water/WaterEndless",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WAVE, "Game/Background/Water/Wave",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WAVE_ENDLESS, "Game/Background/Water/WaveEndless",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LIGHTNING_PART, "Game/Background/Water/LightningPart",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LIGHTNING_FLASH, "Game/Background/Water/LightningFlash",false);

		// LWS large clouds 1 and 2, matching the race large-cloud names.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_LARGE_CLOUD1,"Game/Background/LWS/Clouds/cloudLarge1",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_LARGE_CLOUD2,"Game/Background/LWS/Clouds/cloudLarge2",false);

		// Race islands have six placement slots: front left, center and right; middle left and
		// right; back center. Each slot is registered three times, for the plain, _DARK and
		// _ENDLESS variants.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_LEFT,"Game/Background/Race/Islands/IslandFrontBottomLeft",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_CENTER,"Game/Background/Race/Islands/IslandFrontBottomCenter",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_RIGHT,"Game/Background/Race/Islands/IslandFrontBottomRight",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_LEFT,"Game/Background/Race/Islands/IslandMiddleBottomLeft",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_RIGHT,"Game/Background/Race/Islands/IslandMiddleBottomRight",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_BACK_BOTTOM_CENTER,"Game/Background/Race/Islands/IslandBackBottomCenter",false);

		// The _DARK island set uses the same six slots, with Dark appended to each file name.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_LEFT_DARK, "Game/Background/Race/Islands/IslandFrontBottomLeftDark", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_CENTER_DARK, "Game/Background/Race/Islands/IslandFrontBottomCenterDark", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_RIGHT_DARK, "Game/Background/Race/Islands/IslandFrontBottomRightDark", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_LEFT_DARK, "Game/Background/Race/Islands/IslandMiddleBottomLeftDark", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_RIGHT_DARK, "Game/Background/Race/Islands/IslandMiddleBottomRightDark", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_BACK_BOTTOM_CENTER_DARK, "Game/Background/Race/Islands/IslandBackBottomCenterDark", false);

		// The _ENDLESS island set uses the same six slots again, followed by a single shared
		// island gradient.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_LEFT_ENDLESS, "Game/Background/Race/Islands/IslandFrontBottomLeftEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_CENTER_ENDLESS, "Game/Background/Race/Islands/IslandFrontBottomCenterEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_FRONT_BOTTOM_RIGHT_ENDLESS, "Game/Background/Race/Islands/IslandFrontBottomRightEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_LEFT_ENDLESS, "Game/Background/Race/Islands/IslandMiddleBottomLeftEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_MIDDLE_BOTTOM_RIGHT_ENDLESS, "Game/Background/Race/Islands/IslandMiddleBottomRightEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_BACK_BOTTOM_CENTER_ENDLESS, "Game/Background/Race/Islands/IslandBackBottomCenterEndless", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ISLAND_GRADIENT,"Game/Background/Race/Islands/IslandGradient",false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PRO_HORIZON, "Game/Background/Race/Islands/ProHorizon", false);

		// LWS islands: background and foreground, each with a left and a right side.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_ISLAND_BACKGROUND_LEFT,"Game/Background/LWS/Islands/IslandBackgroundLeft",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_ISLAND_BACKGROUND_RIGHT,"Game/Background/LWS/Islands/IslandBackgroundRight",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_ISLAND_FOREGROUND_LEFT,"Game/Background/LWS/Islands/IslandForegroundLeft",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LWS_ISLAND_FOREGROUND_RIGHT,"Game/Background/LWS/Islands/IslandForegroundRight",false);

		// Highlight keys end in the numeric value of a WorldType member, so a lookup must append
		// the same cast integer. Race, base and puzzle each get a winner and a loser spotlight,
		// stored in the Race, LWS and Puzzle background folders and numbered World01, World02 and
		// World03.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WINNER_HIGHLIGHT+"_"+(int)WorldType.RACE, "Game/Background/Race/Spotlight/SpotlightWinnerWorld01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LOSER_HIGHLIGHT+"_"+(int)WorldType.RACE, "Game/Background/Race/Spotlight/SpotlightLoserWorld01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WINNER_HIGHLIGHT+"_"+(int)WorldType.BASE, "Game/Background/LWS/Spotlight/SpotlightWinnerWorld02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LOSER_HIGHLIGHT+"_"+(int)WorldType.BASE, "Game/Background/LWS/Spotlight/SpotlightLoserWorld02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WINNER_HIGHLIGHT+"_"+(int)WorldType.PUZZLE, "Game/Background/Puzzle/Spotlight/SpotlightWinnerWorld03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LOSER_HIGHLIGHT+"_"+(int)WorldType.PUZZLE, "Game/Background/Puzzle/Spotlight/SpotlightLoserWorld03",false);

		// The starry sky is registered from the LWS Stars folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STARRY_SKY,"Game/Background/LWS/Stars/StarrySky",false);
		
		// The ruins layers are keyed RUINS_LAYER but come from the Puzzle islands folder: nine
		// layers spread over back, middle and front rows.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_CLOUD_BACK_LEFT,"Game/Background/Puzzle/Islands/CloudBackLeft", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_CLOUD_BACK_RIGHT,"Game/Background/Puzzle/Islands/CloudBackRight" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_BACK_LEFT,"Game/Background/Puzzle/Islands/IslandBackLeft", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_BACK_RIGHT,"Game/Background/Puzzle/Islands/IslandBackRight", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_MIDDLE_LEFT,"Game/Background/Puzzle/Islands/IslandMiddleLeft", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_MIDDLE_RIGHT,"Game/Background/Puzzle/Islands/IslandMiddleRight", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_MIDDLE_CENTER,"Game/Background/Puzzle/Islands/IslandMiddleCenter", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_FRONT_LEFT,"Game/Background/Puzzle/Islands/IslandFrontLeft", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RUINS_LAYER_FRONT_RIGHT,"Game/Background/Puzzle/Islands/IslandFrontRight", false);


		// The desert sun has three variants. DesertSun sits directly in Game/Background, while the
		// Pro and Endless suns sit in its Puzzle subfolder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SUN,"Game/Background/DesertSun", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_PRO_SUN,"Game/Background/Puzzle/DesertProSun", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_ENDLESS_SUN,"Game/Background/Puzzle/DesertEndlessSun", false);
		// This path is under Materials rather than Game, like the other Materials entries further
		// down.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_DISTORTION_MATERIAL, "Materials/DesertDistortion", false);
		
		// Desert background gradients come in plain, Pro and Endless versions.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_BACKGROUND_GRADIENTS, "Game/Background/Puzzle/BackgroundGradients", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_BACKGROUND_PRO_GRADIENTS, "Game/Background/Puzzle/BackgroundProGradients", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_BACKGROUND_ENDLESS_GRADIENTS, "Game/Background/Puzzle/BackgroundEndlessGradients", false);

		// Sand foreground, endless sand background and plain sand background, followed by the sand
		// storm layers.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SAND_FOREGROUND, "Game/Background/Puzzle/ForegroundSand", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_ENDLESS_SAND_BACKGROUND, "Game/Background/Puzzle/BackgroundEndlessSand", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SAND_BACKGROUND, "Game/Background/Puzzle/BackgroundSand", false);
		// The sand storm has three layers: background, back and front.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SAND_STORM_BACKGROUND, "Game/Background/Puzzle/SandStormBackground", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SAND_STORM_BACK, "Game/Background/Puzzle/SandStormBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESERT_SAND_STORM_FRONT, "Game/Background/Puzzle/SandStormFront", false);

		// Puzzle lasers: single-player, multiplayer and the pillar, all in the Laser folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_LASER, "Game/Background/Puzzle/Laser/Laser", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_MULTIPLAYER_LASER, "Game/Background/Puzzle/Laser/LaserMultiplayer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_LASER_PILAR, "Game/Background/Puzzle/Laser/LaserPillar", false);
		//Wizard
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+0,"Game/Wizards/Wizard01",false);
		// Wizard bodies use ResourceName.WIZARD_ plus 0 to 13: 0 to 3 are Wizard01 to 04, 4 to 7
		// are WizardAnimal01 to 04, and 8 to 13 are WizardIndie01 to 06. The Beam block below
		// repeats exactly this grouping, so index n names a wizard and a beam from the same family
		// with the same number.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+1,"Game/Wizards/Wizard02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+2,"Game/Wizards/Wizard03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+3,"Game/Wizards/Wizard04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+4,"Game/Wizards/WizardAnimal01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+5,"Game/Wizards/WizardAnimal02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+6,"Game/Wizards/WizardAnimal03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+7,"Game/Wizards/WizardAnimal04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+8,"Game/Wizards/WizardIndie01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+9,"Game/Wizards/WizardIndie02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+10,"Game/Wizards/WizardIndie03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+11,"Game/Wizards/WizardIndie04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+12,"Game/Wizards/WizardIndie05",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIZARD_+13,"Game/Wizards/WizardIndie06",false);
		// BEAM_SPARK is a single entry with no index, placed between the wizard and beam blocks.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_SPARK, "Game/Beam/BeamSpark", false);

		//Beam
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+0,"Game/Beam/Beam01",false);
		// Each index from 0 to 13 gets an up beam (BEAM_) and a down beam (BEAM_DOWN_), and the
		// files follow the wizard families: Beam01-04 and BeamDown01-04, BeamAnimal01-04 and
		// BeamAnimalDown01-04, BeamIndie01-06 and BeamIndieDown01-06. Example: index 4 gives
		// BeamAnimal01 and BeamAnimalDown01, the same family and number as wizard 4,
		// WizardAnimal01.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+0,"Game/Beam/BeamDown01" ,false); 
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+1,"Game/Beam/Beam02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+1,"Game/Beam/BeamDown02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+2,"Game/Beam/Beam03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+2,"Game/Beam/BeamDown03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+3,"Game/Beam/Beam04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+3,"Game/Beam/BeamDown04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+4,"Game/Beam/BeamAnimal01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+4,"Game/Beam/BeamAnimalDown01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+5,"Game/Beam/BeamAnimal02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+5,"Game/Beam/BeamAnimalDown02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+6,"Game/Beam/BeamAnimal03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+6,"Game/Beam/BeamAnimalDown03" ,false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+7,"Game/Beam/BeamAnimal04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+7,"Game/Beam/BeamAnimalDown04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+8,"Game/Beam/BeamIndie01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+8,"Game/Beam/BeamIndieDown01",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+9,"Game/Beam/BeamIndie02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+9,"Game/Beam/BeamIndieDown02",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+10,"Game/Beam/BeamIndie03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+10,"Game/Beam/BeamIndieDown03",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+11,"Game/Beam/BeamIndie04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+11,"Game/Beam/BeamIndieDown04",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+12,"Game/Beam/BeamIndie05",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+12,"Game/Beam/BeamIndieDown05",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_+13,"Game/Beam/BeamIndie06",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_DOWN_+13,"Game/Beam/BeamIndieDown06",false);

		//Lightning
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LIGHTNING, "Game/Lightning/Lightning", false);
		
		//Popping Bubbles Particles
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE_POP_PARTICLE_2, "Game/Particles/BubblePop2", false);
		// Pop particles for bubble sizes 3 and 4 follow the size-2 entry above, matching the
		// BUBBLE2 to BUBBLE4 size set.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE_POP_PARTICLE_3, "Game/Particles/BubblePop3", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BUBBLE_POP_PARTICLE_4, "Game/Particles/BubblePop4", false);

		//Mist
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MIST, "Game/Magic/Mist/Mist",false);

		// Orb and balloon orb share the Game/Magic/Orb folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ORB, "Game/Magic/Orb/Orb", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BALLOON_ORB, "Game/Magic/Orb/BalloonOrb", false);

		//ice physics material
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ICE_PHYSICS_MATERIAL, "Physics/BrickIceMaterial",false);


		//Brick Water
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_WATER_MATERIAL, "Materials/BrickWater",false);
		//Brick laser
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_LASER_MATERIAL, "Materials/BrickLaser",false);

		//SwitchCast Message
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RECT_BUTTON, "UI/Pause/RectButton",false);

		//Popup
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PAUSE_BACKGROUND, "UI/Popup/Pause/PausePopup",false);
		// The popup list item and the black screen are registered with the pause popup above them.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.POPUP_LIST_ITEM, "UI/Popup/PopupListItem",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BLACK_SCREEN, "UI/BlackScreen",false);

		//World select popup
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_SELECT_ELEMENT, "UI/ListSelect/LevelSelectElement",false);
		// World-select list backgrounds, one per mode: survival, race and puzzle.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SURVIVAL_ELEMENT_BACKGROUND, "UI/ListSelect/SurvivalChallengeBackground",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_ELEMENT_BACKGROUND, "UI/ListSelect/RaceChallengeBackground",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_ELEMENT_BACKGROUND, "UI/ListSelect/PuzzleChallengeBackground",false);
		// The challenge wizard pictures are not in mode order by number: race uses
		// ChallengeWizard3, survival ChallengeWizard2 and puzzle ChallengeWizard4.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RACE_ELEMENT_WIZARD, "UI/ListSelect/ChallengeWizard3",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SURVIVAL_ELEMENT_WIZARD, "UI/ListSelect/ChallengeWizard2",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_ELEMENT_WIZARD, "UI/ListSelect/ChallengeWizard4",false);

		//Finish line
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FINISH_LINE,"Game/Background/FinishLine/FinishFlag",false);
		// The finish flag has a plain and a Single variant. The pace lines, score line and pacer
		// that follow all live in the same FinishLine folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FINISH_LINE_SINGLE, "Game/Background/FinishLine/FinishFlagSingle", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PACE_LINE_PERSONAL_BEST, "Game/Background/FinishLine/PaceLinePersonalBest", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PACE_LINE_ENDLESS_RACE, "Game/Background/FinishLine/PaceLineEndlessRace", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SCORE_LINE_ENDLESS_RACE, "Game/Background/FinishLine/ScoreLineEndlessRace", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ENDLESS_RACE_PACER, "Game/Background/FinishLine/EndlessRacePaceLayer", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DANGER_MARKER, "UI/State/Game/HUD/DangerMarker/DangerMarker",false);

		// The brick clip particle loads the Forcefield file.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_CLIP_PARTICLE, "Game/Particles/Forcefield",false);

		//Spawn Poof
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_SPAWN_POOF, "Game/Particles/BrickSpawnPoof",true);
		// BRICK_SPAWN_POOF, above, passes true, and this small version passes false, so the two
		// poof sizes are registered with different flags. PUZZLE_PIECE_SPAWN, just after, is
		// another true entry.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BRICK_SPAWN_POOF_SMALL, "Game/Particles/SpawnPoofSmall",false);

		//Puzzle Piece Spawn
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PUZZLE_PIECE_SPAWN, "Game/Particles/PuzzlePieceSpawn", true);

		// Beam lane overlays are keyed per WorldType value, like the spotlights. Race and puzzle
		// both map to BeamLane01 while base gets BeamLane02, so two keys load the same file. The
		// explicit ToString() here and the implicit concatenation used for the spotlights produce
		// the same decimal text.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_LANE_OVERLAY_+((int)WorldType.RACE).ToString(), "Game/Beam/BeamLane01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_LANE_OVERLAY_+((int)WorldType.BASE).ToString(), "Game/Beam/BeamLane02", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BEAM_LANE_OVERLAY_+((int)WorldType.PUZZLE).ToString(), "Game/Beam/BeamLane01", false);
		
		// End-of-round messages (win, lose, draw, challenge complete, challenge failed) all come
		// from the WinMessage folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WINNER_TEXT, "UI/State/Game/WinMessage/WinMessage" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LOSER_TEXT, "UI/State/Game/WinMessage/LoseMessage" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DRAW_TEXT, "UI/State/Game/WinMessage/DrawMessage" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CHALLENGE_COMPLETE_MESSAGE, "UI/State/Game/WinMessage/ChallengeCompleteMessage" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CHALLENGE_FAILED_MESSAGE, "UI/State/Game/WinMessage/ChallengeFailedMessage" , false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WINNER_STARS_PARTICLE, "Game/Particles/WinnerStarsParticle" , false);
		// The destroy-wizard effect loads the DestroyPoof particle.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DESTROY_WIZARD_PARTICLES, "Game/Particles/DestroyPoof",false);

		// The continue message key carries an _EN suffix, while its path has none.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.BASK_CONTINUE_MESSAGE_EN, "UI/State/Game/ContinueMessage",false);
		
		// Explosion particle
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLOSION_PARTICLE, "Game/Particles/Explosion",false);
		
		// Leaf particles
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEAF_PARTICLES_1, "Game/Particles/Leaves01", false);
		// Two leaf particle variants, 01 and 02.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEAF_PARTICLES_2, "Game/Particles/Leaves02", false);

		// Rain particles
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RAIN_PARTICLES, "Game/Particles/Rain", false);
		// Rain has a hit particle and a background layer alongside the main rain particle.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RAIN_HIT_PARTICLES, "Game/Particles/RainHit", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RAIN_PARTICLES_BACKGROUND, "Game/Particles/RainBackground", false);

		// Net player
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.NET_PLAYER_OBJECT, "Network/NetPlayer", false);

		// Cursed line
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GHOST_1, "Game/CursedLine/Skull01", false);
		// The cursed-line keys GHOST_1 and GHOST_2 load Skull01 and Skull02. The cursed-line mist
		// comes from the LWS Mist folder, which is a different file from the one the MIST key
		// loads from Game/Magic/Mist.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GHOST_2, "Game/CursedLine/Skull02", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CURSED_LINE_MIST, "Game/Background/LWS/Mist/Mist",false);

		//Rank Fonts 
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_NUMBER_MATERIAL_1, "Materials/Fonts/EnzoBlack/EnzoBlackRank1st01", false);
		// Rank materials come in a number-and-text pair for each place from 1 to 4: the 01 file is
		// the NUMBER material and the 02 file is the TEXT material.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_TEXT_MATERIAL_1, "Materials/Fonts/EnzoBlack/EnzoBlackRank1st02", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_NUMBER_MATERIAL_2, "Materials/Fonts/EnzoBlack/EnzoBlackRank2nd01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_TEXT_MATERIAL_2, "Materials/Fonts/EnzoBlack/EnzoBlackRank2nd02", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_NUMBER_MATERIAL_3, "Materials/Fonts/EnzoBlack/EnzoBlackRank3rd01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_TEXT_MATERIAL_3, "Materials/Fonts/EnzoBlack/EnzoBlackRank3rd02", false);
		
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_NUMBER_MATERIAL_4, "Materials/Fonts/EnzoBlack/EnzoBlackRank4th01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RANK_TEXT_MATERIAL_4, "Materials/Fonts/EnzoBlack/EnzoBlackRank4th02", false);

		// Front count-message materials indexed 0 to 3 follow a fixed colour order, gold, silver,
		// bronze, red, as the colour word in each file name shows.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_FRONT_MATERIAL_0, "Materials/Fonts/EnzoBlack/EnzoBlackGoldFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_FRONT_MATERIAL_1, "Materials/Fonts/EnzoBlack/EnzoBlackSilverFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_FRONT_MATERIAL_2, "Materials/Fonts/EnzoBlack/EnzoBlackBronzeFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_FRONT_MATERIAL_3, "Materials/Fonts/EnzoBlack/EnzoBlackRedFront", false);


		// Back materials use the same 0 to 3 colour order, so front index n and back index n name
		// the same colour.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_BACK_MATERIAL_0, "Materials/Fonts/EnzoBlack/EnzoBlackGoldBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_BACK_MATERIAL_1, "Materials/Fonts/EnzoBlack/EnzoBlackSilverBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_BACK_MATERIAL_2, "Materials/Fonts/EnzoBlack/EnzoBlackBronzeBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_BACK_MATERIAL_3, "Materials/Fonts/EnzoBlack/EnzoBlackRedBack", false);

		// The winner, loser and draw materials register no new files. Winner reuses the index 0
		// gold pair, loser the index 3 red pair and draw the index 2 bronze pair, so each of those
		// paths is registered under two keys.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_WINNER_FRONT_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackGoldFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_WINNER_BACK_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackGoldBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_LOSER_FRONT_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackRedFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_LOSER_BACK_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackRedBack", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_DRAW_FRONT_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackBronzeFront", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.COUNT_MESSAGE_TEXT_DRAW_BACK_MATERIAL, "Materials/Fonts/EnzoBlack/EnzoBlackBronzeBack", false);

		//Select player mask foam
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SINGLE_PLAYER_SELECT_MASK_MATERIAL, "Materials/SinglePlayerSelect", false);

		
		// Credits
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_CONTENT, "Content/credits", false);
		// The credits content path sits under Content, apart from the popup pieces in
		// UI/Popup/Credits.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_POPUP, "UI/Popup/Credits/CreditsPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_POPUP_TITLE, "UI/Popup/Credits/CreditsTitle", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_POPUP_NAME, "UI/Popup/Credits/CreditsName", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_POPUP_DRANOTRO, "UI/Popup/Credits/CreditsDranoTro", false);

		// Key Remapping
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.KEYBINDING_POPUP, "UI/Popup/KeyRemapping/KeyBindingPopup", false);
		// Key remapping has an action item and a reset item, both in the KeyRemapping folder next
		// to the popup.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.KEYBINDING_ACTION_ITEM, "UI/Popup/KeyRemapping/ActionItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.KEYBINDING_RESET_ITEM, "UI/Popup/KeyRemapping/ResetItem", false);

		//Controls Explanation
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_POPUP, "UI/Popup/Explanation/ControlsExplanation", false);
		// Controls explanation content has a plain version and a _KEYBOARD version.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_POPUP_CONTENT, "UI/Popup/Explanation/ControlsExplanationContent", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_POPUP_CONTENT_KEYBOARD, "UI/Popup/Explanation/ControlsExplanationContentKeyboard", false);

		// The button images in Explanation/Buttons for magic dark, and for magic light below, each
		// have _PC, _XBOX and _PLAYSTATION versions. The move and nudge images further down do not
		// follow this one-per-suffix shape.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_DARK_PC, "UI/Popup/Explanation/Buttons/MagicDarkPC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_DARK_XBOX, "UI/Popup/Explanation/Buttons/MagicDarkXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_DARK_PLAYSTATION, "UI/Popup/Explanation/Buttons/MagicDarkPlayStation", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_LIGHT_PC, "UI/Popup/Explanation/Buttons/MagicLightPC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_LIGHT_XBOX, "UI/Popup/Explanation/Buttons/MagicLightXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MAGIC_LIGHT_PLAYSTATION, "UI/Popup/Explanation/Buttons/MagicLightPlayStation", false);

		// The rotate images use RotatePC, RotateXBox and RotatePlayStation files, although their
		// keys say NUDGE_ROTATE.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_ROTATE_PC, "UI/Popup/Explanation/Buttons/RotatePC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_ROTATE_XBOX, "UI/Popup/Explanation/Buttons/RotateXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_ROTATE_PLAYSTATION, "UI/Popup/Explanation/Buttons/RotatePlayStation", false);

		// Move images: one PC file, but two files each for the other two suffixes (_1 and _2),
		// named MovePS1 and MovePS2, and MoveXBox1 and MoveXBox2.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MOVE_PC, "UI/Popup/Explanation/Buttons/MovePC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MOVE_PLAYSTATION_1, "UI/Popup/Explanation/Buttons/MovePS1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MOVE_PLAYSTATION_2, "UI/Popup/Explanation/Buttons/MovePS2", false);

		// The left and right nudge images are split across three groups, in the order
		// _PLAYSTATION, _XBOX, _PC.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_L_PLAYSTATION, "UI/Popup/Explanation/Buttons/NudgeLPS", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_R_PLAYSTATION, "UI/Popup/Explanation/Buttons/NudgeRPS", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MOVE_XBOX_1, "UI/Popup/Explanation/Buttons/MoveXBox1", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_MOVE_XBOX_2, "UI/Popup/Explanation/Buttons/MoveXBox2", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_L_XBOX, "UI/Popup/Explanation/Buttons/NudgeLXBox", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_R_XBOX, "UI/Popup/Explanation/Buttons/NudgeRXBox", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_L_PC, "UI/Popup/Explanation/Buttons/NudgeLPC", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONTROLS_EXPLANATION_NUDGE_R_PC, "UI/Popup/Explanation/Buttons/NudgeRPC", false);

		// Explanation
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_POPUP, "UI/Popup/Explanation/ModeExplanationPopup", false);
		// Explanation popups: the mode popup, the overview popup, and the overview items for modes
		// and controls.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_OVERVIEW_POPUP, "UI/Popup/Explanation/ModeExplanationOverviewPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_OVERVIEW_ITEM, "UI/Popup/Explanation/ModeExplanationItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_OVERVIEW_ITEM_CONTROLS, "UI/Popup/Explanation/ControlsExplanationItem", false);

		// Explanation icons for disabled magic, ivy and undo.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_ICON_MAGIC_DISABLED, "UI/Popup/Explanation/IconMagicDisabled", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_ICON_IVY, "UI/Popup/Explanation/IconIvy", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_ICON_UNDO, "UI/Popup/Explanation/IconUndo", false);

		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_OVERLAY, "UI/Popup/Explanation/ExplanationOverlayPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PAGINATION, "UI/Popup/Explanation/Pagination", false);
		// Mode images. Survival has two extra explanation images, an Easy one and a default one.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_RACE, "UI/Popup/Explanation/ModeImage/Race", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_SURVIVAL, "UI/Popup/Explanation/ModeImage/Survival", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS_EASY, "UI/Popup/Explanation/ModeImage/SurvivalExplanationsEasy", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS, "UI/Popup/Explanation/ModeImage/SurvivalExplanations", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_PUZZLE, "UI/Popup/Explanation/ModeImage/Puzzle", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_MODE_IMAGE_RACE_SINGLE_PLAYER, "UI/Popup/Explanation/ModeImage/RaceSinglePlayer", false);
		
		// Difficulty images for easy, normal and pro live in the Explanation DifficultyImage
		// folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_EASY, "UI/Popup/Explanation/DifficultyImage/Easy", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_NORMAL, "UI/Popup/Explanation/DifficultyImage/Normal", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_PRO, "UI/Popup/Explanation/DifficultyImage/Pro", false);
		
		// The cup-size difficulty images come from UI/State/OnlineLobby, not from the Explanation
		// folder used by the easy, normal and pro images above.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_TINY, "UI/State/OnlineLobby/TinyCupIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_BIG, "UI/State/OnlineLobby/BigCupIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_SUPER, "UI/State/OnlineLobby/SuperCupIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATION_DIFFICULTY_IMAGE_ONLINE, "UI/State/OnlineLobby/OnlineCupIcon", false);

		// The difficulty item material comes from Materials/ModeMenuMask.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.DIFFICULTY_ITEM_MATERIAL, "Materials/ModeMenuMask", false);

		//General Popups
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ERROR_POPUP, "UI/Popup/ErrorPopup", false);
		// General popups. END_GAME_POPUP loads the WinGamePopup file, and its menu item is
		// registered from the same EndGame folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MESSAGE_POPUP, "UI/Popup/MessagePopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONFIRM_POPUP, "UI/Popup/ConfirmPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.HOST_MIGRATION_POPUP, "UI/Popup/HostMigrationPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.END_GAME_POPUP, "UI/Popup/EndGame/WinGamePopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WIN_GAME_POPUP_MENU_ITEM, "UI/Popup/EndGame/WinPopupMenuItem", false);
		// The world-select list item lives in the ListSelect folder, with the other list elements.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WORLD_SELECT_LIST_ITEM, "UI/ListSelect/WorldSelectListItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.WAVE_MESSAGE, "UI/State/Game/WaveMessage",false);

		//Settings
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_LIST_MULTIPLE_ITEM, "UI/State/Settings/SettingsListMultipleItem",false);
		// Settings list item types: multiple, toggle, popup, slider and apply, plus the page
		// container.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_LIST_TOGGLE_ITEM, "UI/State/Settings/SettingsListToggleItem",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_LIST_POPUP_ITEM, "UI/State/Settings/SettingsListPopupItem",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_LIST_SLIDER_ITEM, "UI/State/Settings/SettingsListSliderItem",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_LIST_APPLY_ITEM, "UI/State/Settings/SettingsListApplyItem",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_PAGE_CONTAINER, "UI/State/Settings/PageContainer",false);

		//Settings flags
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_en", "UI/State/Settings/Flags/EN",false);
		// Flag keys append a lowercase suffix to SETTINGS_FLAG, while the files use the same
		// letters in uppercase, so lookups must build the lowercase form.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_de", "UI/State/Settings/Flags/DE",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_fr", "UI/State/Settings/Flags/FR",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_it", "UI/State/Settings/Flags/IT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_jp", "UI/State/Settings/Flags/JP",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_ru", "UI/State/Settings/Flags/RU",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_nl", "UI/State/Settings/Flags/NL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_es", "UI/State/Settings/Flags/ES",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_pt", "UI/State/Settings/Flags/PT",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_ch", "UI/State/Settings/Flags/CH",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_tw", "UI/State/Settings/Flags/TW",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_fl", "UI/State/Settings/Flags/FL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_ko", "UI/State/Settings/Flags/KO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_no", "UI/State/Settings/Flags/NO",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_pl", "UI/State/Settings/Flags/PL",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_sv", "UI/State/Settings/Flags/SV",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_tr", "UI/State/Settings/Flags/TR",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_ar", "UI/State/Settings/Flags/AR",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SETTINGS_FLAG+"_ro", "UI/State/Settings/Flags/RO",false);
		
		// Most settings icon file names start in lowercase (musicIcon, sfxIcon), while
		// CreditsIcon, KeybindingIcon and ExplanationsIcon start in uppercase. Each path here
		// keeps its own file's casing.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MUSIC_ICON, "UI/State/Settings/musicIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SFX_ICON, "UI/State/Settings/sfxIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PS4_SFX_ICON, "UI/State/Settings/ps4SfxIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CREDITS_ICON, "UI/State/Settings/CreditsIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LANGAUGE_ICON, "UI/State/Settings/languageIcon",false);
		
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.KEYBINDING_ICON, "UI/State/Settings/KeybindingIcon", false);
		
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.EXPLANATIONS_ICON, "UI/State/Settings/ExplanationsIcon", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_ICON, "UI/State/Settings/statsIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.QUALITY_ICON, "UI/State/Settings/qualityIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.RESOLUTION_ICON, "UI/State/Settings/resolutionIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FULL_SCREEN_ICON, "UI/State/Settings/fullScreenIcon",false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.V_SYNC_ICON, "UI/State/Settings/vSyncIcon",false);
		// The aspect ratio overlay sits at the UI root rather than in the Settings folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.ASPECT_RATIO_OVERLAY, "UI/AspectRatioOverlay", false);
		
		// stats
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP, "UI/Popup/Stats/StatsPopup", false);
		// Stats popup items: stats, sub-stats, other stats, cup stats and cup sub-stats.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP_STATS_ITEM, "UI/Popup/Stats/StatsItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP_STATS_SUBITEM, "UI/Popup/Stats/SubStatsItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP_OTHER_STATS_ITEM, "UI/Popup/Stats/OtherStatsItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP_CUP_STATS_ITEM, "UI/Popup/Stats/CupStatsItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.STATS_POPUP_CUP_SUB_STATS_ITEM, "UI/Popup/Stats/CupSubStatsItem", false);

		// game info
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GAME_INFO_POPUP, "UI/Popup/GameInfo/GameInfoPopup", false);
		// The game info popup and its button popup share a folder with the player overview item.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.GAME_INFO_BUTTON_POPUP, "UI/Popup/GameInfo/GameInfoButtonPopup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PLAYER_OVERVIEW_ITEM, "UI/Popup/GameInfo/GameInfoItem", false);
		for(int i = 0; i < 14; ++i){
			// Fourteen avatar keys, PLAYER_OVERVIEW_AVATAR plus _0 to _13, are padded with
			// ToString("00") to WizardAvatar01 to 14. This is the same count and numbering scheme
			// as the character select items.
			Singleton<ResourceManager>.instance.RegisterResource(ResourceName.PLAYER_OVERVIEW_AVATAR+"_"+i, "UI/Popup/WizardAvatar/WizardAvatar" + (i+1).ToString("00"), false);			
		}

		//Level update popup
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_POPUP, "UI/Popup/LevelUpdate/LevelUpdatePopup", false);
		// Level update bottom messages come in a positive and a negative variant. The player rank
		// items come in plain, Self and Offline variants.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE, "UI/Popup/LevelUpdate/BottomMessagePositive", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_NEGATIVE, "UI/Popup/LevelUpdate/BottomMessageNegative", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_PLAYER_RANK_ITEM, "UI/Popup/LevelUpdate/PlayerItem", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_PLAYER_RANK_ITEM_SELF, "UI/Popup/LevelUpdate/PlayerItemSelf", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.LEVEL_UPDATE_PLAYER_RANK_ITEM_OFFLINE, "UI/Popup/LevelUpdate/PlayerItemOffline", false);

		//Tournament results popup
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_POPUP, "UI/Popup/TournamentResults/TournamentResultsPopup", false);
		// Tournament results popup and its row item.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_ITEM, "UI/Popup/TournamentResults/TournamentResultsItem", false);

		//Tournament results icons
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_DOT, "UI/Popup/TournamentResults/Dot", false);
		// Result icons: gold, silver and bronze, plus a Dot and an Empty marker.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_GOLD, "UI/Popup/TournamentResults/Gold", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_SILVER, "UI/Popup/TournamentResults/Silver", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_BRONZE, "UI/Popup/TournamentResults/Bronze", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_EMPTY, "UI/Popup/TournamentResults/Empty", false);

		//Tournament results trophies
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_TROPHY_TINY, "UI/Popup/TournamentResults/TrophyTiny", false);
		// The four cup tiers, tiny, big, super and online, recur in the results trophies, the
		// winner trophies and the cup decorations, with each tier registered once per set.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_TROPHY_BIG, "UI/Popup/TournamentResults/TrophyBig", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_TROPHY_SUPER, "UI/Popup/TournamentResults/TrophySuper", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_RESULTS_TROPHY_ONLINE, "UI/Popup/TournamentResults/TrophyOnline", false);

		//Tournament winner popup
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_WINNER_POPUP, "UI/Popup/TournamentWinner/TournamentWinnerPopup", false);
		// The fade-out overlay lives in the TournamentWinner folder, with the winner popup.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_FADE_OUT_OVERLAY, "UI/Popup/TournamentWinner/FadeOutOverlay", false);

		//Tournament winner trophies
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_WINNER_TROPHY_TINY, "UI/Popup/TournamentWinner/TrophyTinyCup", false);
		// Winner trophies use CupTiny-style names: TrophyBigCup here, with TrophyTinyCup on the
		// line above.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_WINNER_TROPHY_BIG, "UI/Popup/TournamentWinner/TrophyBigCup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_WINNER_TROPHY_SUPER, "UI/Popup/TournamentWinner/TrophySuperCup", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.TOURNAMENT_WINNER_TROPHY_ONLINE, "UI/Popup/TournamentWinner/TrophyOnlineCup", false);

		//Fonts
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FONTS_MEIRYO_BOLD, "Fonts/meiryoBoldSDF", false);
		// Three of the four font paths include a space before SDF, and that space is part of the
		// path string.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FONTS_HANS_SANS_BOLD, "Fonts/HansSansBold SDF", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FONTS_HANS_SANS_KR, "Fonts/HansSansKR SDF", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FONTS_MYRIAD, "Fonts/Myriad SDF", false);
		
		//Spinner
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.SPINNER, "UI/Spinner", false);


		//Navigation menu item sprites
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.NAVIGATION_MENU_ITEM_YELLOW_LEFT, "UI/Navigation/MenuItemYellowLeft", false);
		// Navigation menu item sprites: yellow left, yellow and red.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.NAVIGATION_MENU_ITEM_YELLOW, "UI/Navigation/MenuItemYellow", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.NAVIGATION_MENU_ITEM_RED, "UI/Navigation/MenuItemRed", false);

		//Mode title
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_TITLE_EASY, "UI/State/Game/ModeTitle/ModeTitleMessageEasy", false);
		// Mode titles come in easy, normal and special, all in the ModeTitle folder.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_TITLE_NORMAL, "UI/State/Game/ModeTitle/ModeTitleMessageNormal", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.MODE_TITLE_SPECIAL, "UI/State/Game/ModeTitle/ModeTitleMessageSpecial", false);

		//Tournament Winner
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FIREWORKS_RED, "Game/Particles/FireWorksRed", false);
		// Tournament winner effects: red and blue fireworks and two confetti particles.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.FIREWORKS_BLUE, "Game/Particles/FireWorksBlue", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONFETTI_1, "Game/Particles/ConfettiParticle01", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CONFETTI_2, "Game/Particles/ConfettiParticle02", false);

		//Cup Results Icon
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CUP_DECO_TINY, "UI/Popup/TournamentResults/TinyCupDeco", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CUP_DECO_BIG, "UI/Popup/TournamentResults/BigCupDeco", false);
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CUP_DECO_SUPER, "UI/Popup/TournamentResults/SuperCupDeco", false);
		// These cup decorations are the last registrations. Prewarm is called only after them, and
		// _CommandDone follows Prewarm, so a key added below the Prewarm call would be registered
		// after it.
		Singleton<ResourceManager>.instance.RegisterResource(ResourceName.CUP_DECO_ONLINE, "UI/Popup/TournamentResults/OnlineCupDeco", false);


		//Start prewarming
		Singleton<ResourceManager>.instance.Prewarm();
		
		//Finish command
		_CommandDone(SUCCESS, null);
	}
	#endregion
}
