/*
 * Builds the game's audio lookup table. Execute pairs each string key with a resource path under
 * Audio/Music, Audio/SFX or Audio/Speech by calling ResourceManager.instance.RegisterResource, so
 * other code can ask for a sound by key instead of by path. Most pairs are written out one at a
 * time. Numbered variants come from small loops or from _RegisterMultiple, which zero-pads the
 * number in the path but not in the key. After all registrations, five keys get a
 * ConcurrentAudioRule on AudioManager.instance, and the command then reports SUCCESS through
 * _CommandDone. The table lives in ResourceManager.instance, not in the command, which holds no
 * fields of its own.
 */
using UnityEngine;

/// <summary>
/// All of its effects go to the two shared managers, ResourceManager.instance and
/// AudioManager.instance; the command keeps no state between calls.
/// </summary>
public class InitAudioResourcesCommand : AbstractCommand
{
	/// <summary>
	/// Passes null for both base-constructor arguments and does no setup itself, so the command
	/// takes no input; everything Execute registers is fixed in code.
	/// </summary>
	public InitAudioResourcesCommand () : base (null, null)
	{
	}

	/// <summary>
	/// Runs the whole registration in one synchronous pass with no early return and no failure
	/// branch. If any RegisterResource or AddAudioRule call throws, the exception leaves Execute
	/// before _CommandDone(SUCCESS, null) is reached.
	/// </summary>
	public override void Execute()
	{	
		// Keys are plain strings, so whatever later plays a track must spell the key exactly as
		// written here; the same holds for every literal key below.
		ResourceManager.instance.RegisterResource ("MUSIC_RACE", "Audio/Music/000_Track_01_single_speed");
		ResourceManager.instance.RegisterResource ("MUSIC_RACE_PRO", "Audio/Music/056_Racepro_v3");
		ResourceManager.instance.RegisterResource ("MUSIC_SURVIVAL", "Audio/Music/004_Survival");
		ResourceManager.instance.RegisterResource ("MUSIC_PUZZLE", "Audio/Music/002_Puzzle_v2");
		// The two menu keys point at different files (044_Music_menu and 044_Menu), so they are
		// not interchangeable.
		ResourceManager.instance.RegisterResource ("MUSIC_MENU_1", "Audio/Music/044_Music_menu");
		ResourceManager.instance.RegisterResource ("MUSIC_MENU_2", "Audio/Music/044_Menu");
		
		// One start stinger is registered for each of the RACE, SURVIVAL and PUZZLE prefixes, and
		// these files sit in the Music folder next to the loops rather than under SFX.
		ResourceManager.instance.RegisterResource ("RACE_SFX_START_STINGER", "Audio/Music/000_Track_01_Race_stinger");
		ResourceManager.instance.RegisterResource ("SURVIVAL_SFX_START_STINGER", "Audio/Music/004_Track_02_Spooky_Stinger");
		ResourceManager.instance.RegisterResource ("PUZZLE_SFX_START_STINGER", "Audio/Music/002_Track_03_Puzzle_stinger");
		
		
		// Win and lose each have a separate stinger key and a separate loop key, and each key
		// points at its own file.
		ResourceManager.instance.RegisterResource ("STINGER_WIN","Audio/Music/046_Win_game_stinger");
		ResourceManager.instance.RegisterResource ("MUSIC_WIN","Audio/Music/046_Win_game_loop");
		ResourceManager.instance.RegisterResource ("STINGER_LOSE","Audio/Music/045_Lose_game_stinger");
		ResourceManager.instance.RegisterResource ("MUSIC_LOSE","Audio/Music/045_Lose_game_loop");

		
		//BRICKS IN SPAWN POSITION
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_","Audio/SFX/007_Brick_land"); 
		// Runs for i = 1, 2 and 3. Each key is the SFX_BRICK_PLACED_ text registered just above
		// plus a pack name, which is why it contains a double underscore. For example, i = 2 on
		// the candy line gives SFX_BRICK_PLACED__CANDY_PACK2 for Audio/SFX/204_Bricks_candy_02.
		// The path gets its two digits from a literal "0" prefix, which yields two digits only
		// while i stays below 10.
		for(int i=1;i<=3;i++)
		{
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__CHRISTMAS_PACK"+i,"Audio/SFX/201_Bricks_christmas_0"+i); 
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__HOLOGRAM_PACK"+i,"Audio/SFX/202_Bricks_holo_0"+i); 
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__DIAMOND_PACK"+i,"Audio/SFX/203_Bricks_diamond_0"+i); 
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__CANDY_PACK"+i,"Audio/SFX/204_Bricks_candy_0"+i); 
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__GALAXY_PACK"+i,"Audio/SFX/205_Bricks_galaxy_0"+i); 
			ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED__SPRING_PACK"+i,"Audio/SFX/206_Bricks_spring_0"+i); 
		}
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_HEAVY","Audio/SFX/007_Brick_land_heavy"); 
		ResourceManager.instance.RegisterResource ("BRICK_LOST","Audio/SFX/057_Lose_brick_v3"); 
		ResourceManager.instance.RegisterResource ("SFX_BRICK_SPAWN","Audio/SFX/004_Brick_spawn"); 
		ResourceManager.instance.RegisterResource ("SFX_BRICK_ROTATE","Audio/SFX/028_Rotate_brick"); 

		
		//MAGIC SPELLS
		ResourceManager.instance.RegisterResource ("SFX_CAST_LIGHT_MAGIC_1","Audio/SFX/013_Cast_lightning_level_01");
		ResourceManager.instance.RegisterResource ("SFX_CAST_LIGHT_MAGIC_2","Audio/SFX/013_Cast_lightning_level_02");
		ResourceManager.instance.RegisterResource ("SFX_CAST_DARK_MAGIC","Audio/SFX/064_Cast_dark_magic");
		// This key ends in an underscore, like SFX_BRICK_PLACED_, so any lookup has to include
		// that trailing underscore.
		ResourceManager.instance.RegisterResource ("SFX_CAST_","Audio/SFX/037_Zap_enemy");

		// These two keys reuse the exact paths of SFX_CAST_LIGHT_MAGIC_1 and
		// SFX_CAST_LIGHT_MAGIC_2, so each of those clip files is registered under two keys.
		ResourceManager.instance.RegisterResource ("SFX_BRICK_ZAPPED_1","Audio/SFX/013_Cast_lightning_level_01"); 
		ResourceManager.instance.RegisterResource ("SFX_BRICK_ZAPPED_2","Audio/SFX/013_Cast_lightning_level_02"); 

		ResourceManager.instance.RegisterResource ("SFX_PICKUP_SPELL","Audio/SFX/006_Pickup_spell"); 
		
		//NATURAL SOUND
		ResourceManager.instance.RegisterResource ("SFX_FINISH_TOWER","Audio/SFX/016_Finish_tower"); 
		ResourceManager.instance.RegisterResource ("SFX_DRUM_ROLL","Audio/SFX/017_Drum_roll"); 
		ResourceManager.instance.RegisterResource ("SFX_ROOF_PLACED","Audio/SFX/018_Roof_placed");
		ResourceManager.instance.RegisterResource ("SFX_RUMBLE","Audio/SFX/026_Rumble");
		ResourceManager.instance.RegisterResource ("SFX_EXPLOSION","Audio/SFX/11_explosion_01");
		// The four splash variants are written out by hand, with keys numbered 1 to 4 and paths
		// numbered 01 to 04.
		ResourceManager.instance.RegisterResource ("SFX_SPLASH_1","Audio/SFX/038_Water_splash_01");
		ResourceManager.instance.RegisterResource ("SFX_SPLASH_2","Audio/SFX/038_Water_splash_02");
		ResourceManager.instance.RegisterResource ("SFX_SPLASH_3","Audio/SFX/038_Water_splash_03");
		ResourceManager.instance.RegisterResource ("SFX_SPLASH_4","Audio/SFX/038_Water_splash_04");
		
		ResourceManager.instance.RegisterResource ("SFX_IVY_1","Audio/SFX/040_Spell_ivy_01");
		ResourceManager.instance.RegisterResource ("SFX_IVY_2","Audio/SFX/040_Spell_ivy_02");
		ResourceManager.instance.RegisterResource ("SFX_IVY_3","Audio/SFX/040_Spell_ivy_03");
		ResourceManager.instance.RegisterResource ("SFX_IVY_4","Audio/SFX/040_Spell_ivy_04");
		ResourceManager.instance.RegisterResource ("SFX_BUBBLE_POP","Audio/SFX/039_Bubble_pop");
		
		ResourceManager.instance.RegisterResource ("SFX_CHAIN_1","Audio/SFX/041_Spell_chain_01");
		ResourceManager.instance.RegisterResource ("SFX_CHAIN_2","Audio/SFX/041_Spell_chain_02");
		ResourceManager.instance.RegisterResource ("SFX_CHAIN_3","Audio/SFX/041_Spell_chain_03");
		ResourceManager.instance.RegisterResource ("SFX_CHAIN_4","Audio/SFX/041_Spell_chain_04");
		
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_ATTACK_1","Audio/SFX/042_Skeleton_attack_01");
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_ATTACK_2","Audio/SFX/042_Skeleton_attack_02");
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_ATTACK_3","Audio/SFX/042_Skeleton_attack_03");
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_ATTACK_4","Audio/SFX/042_Skeleton_attack_04");
		
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_BITE_1","Audio/SFX/043_Skeleton_bite_01");
		ResourceManager.instance.RegisterResource ("SFX_SKELETON_BITE_2","Audio/SFX/043_Skeleton_bite_02");
		
		//FEEDBACK
		ResourceManager.instance.RegisterResource ("SFX_SWOOSH","Audio/SFX/011_Swoosh"); 
		ResourceManager.instance.RegisterResource ("SFX_WINNER","Audio/SFX/032_Score_tail");
		
		ResourceManager.instance.RegisterResource ("SFX_COIN_1","Audio/SFX/003_Coin_01");
		ResourceManager.instance.RegisterResource ("SFX_COIN_2","Audio/SFX/003_Coin_02");
		ResourceManager.instance.RegisterResource ("SFX_COIN_3","Audio/SFX/003_Coin_03");
		
		ResourceManager.instance.RegisterResource ("SFX_MENU_CRUMBLE","Audio/SFX/048_Menu_crumble");
		ResourceManager.instance.RegisterResource ("SFX_GAME_START","Audio/SFX/049_Start_game_v2");
		
		// SFX_BRICK_COUNT and SFX_COUNT look alike but point at different files (054_Count and
		// 054_Count_v3), so swapping one key for the other changes the sound.
		ResourceManager.instance.RegisterResource ("SFX_BRICK_COUNT","Audio/SFX/054_Count");
		ResourceManager.instance.RegisterResource ("SFX_COUNT","Audio/SFX/054_Count_v3");
		
		ResourceManager.instance.RegisterResource ("SFX_BRICK_NUDGE","Audio/SFX/059_Nudge_brick_v2");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_MOVE","Audio/SFX/056_Move_brick_v2");

		//AMBIENCE SFX
		ResourceManager.instance.RegisterResource ("AMBIENCE_WIND","Audio/SFX/060_Ambience_wind"); 
		ResourceManager.instance.RegisterResource ("AMBIENCE_BREEZE","Audio/SFX/091_Ambience_breeze"); 
		ResourceManager.instance.RegisterResource ("AMBIENCE_WATER","Audio/SFX/063_Ambience_water");
		ResourceManager.instance.RegisterResource ("AMBIENCE_GHOSTS","Audio/SFX/061_Ambience_spooky");
		ResourceManager.instance.RegisterResource ("AMBIENCE_STORM","Audio/SFX/099_Ambience_storm_v4");
		//SPAWN AMBIENCE STICKY
		ResourceManager.instance.RegisterResource ("SFX_STAR_MOVE_1","Audio/SFX/062_Ambience_stars_01");
		// The star keys are numbered 1 to 4 and map to 062_Ambience_stars_01 through _04, giving
		// the same key-to-file pattern as the splash and ivy groups.
		ResourceManager.instance.RegisterResource ("SFX_STAR_MOVE_2","Audio/SFX/062_Ambience_stars_02");
		ResourceManager.instance.RegisterResource ("SFX_STAR_MOVE_3","Audio/SFX/062_Ambience_stars_03");
		ResourceManager.instance.RegisterResource ("SFX_STAR_MOVE_4","Audio/SFX/062_Ambience_stars_04");
		
		// The key spells GRAS with one S. The ConcurrentAudioRule entries at the end of Execute
		// use the same spelling, so the two must stay in step.
		ResourceManager.instance.RegisterResource ("SFX_GRAS_GROW_1","Audio/SFX/065_Grass_grow_01");
		ResourceManager.instance.RegisterResource ("SFX_GRAS_GROW_2","Audio/SFX/065_Grass_grow_02");
		ResourceManager.instance.RegisterResource ("SFX_GRAS_GROW_3","Audio/SFX/065_Grass_grow_03");
		ResourceManager.instance.RegisterResource ("SFX_GRAS_GROW_4","Audio/SFX/065_Grass_grow_04");

		ResourceManager.instance.RegisterResource ("SFX_LARGE_BRICK","Audio/SFX/066_Enlarge_bricks");
		
		ResourceManager.instance.RegisterResource ("SFX_PETRIFY_1","Audio/SFX/067_Petrify_brick_01");
		ResourceManager.instance.RegisterResource ("SFX_PETRIFY_2","Audio/SFX/067_Petrify_brick_02");
		ResourceManager.instance.RegisterResource ("SFX_PETRIFY_3","Audio/SFX/067_Petrify_brick_03");
		ResourceManager.instance.RegisterResource ("SFX_PETRIFY_4","Audio/SFX/067_Petrify_brick_04");
		ResourceManager.instance.RegisterResource ("SFX_PETRIFY_5","Audio/SFX/067_Petrify_brick_05");
		
		ResourceManager.instance.RegisterResource ("SFX_BUBBLE","Audio/SFX/068_Grow_bubble");
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_MYSTERY_BRICK","Audio/SFX/069_Mystery_brick");
		
		// Calling _RegisterMultiple with 1 and 23 makes 23 entries. Keys run
		// SFX_BRICK_ROTATED_PIANO_1 to SFX_BRICK_ROTATED_PIANO_23 with the bare number, while
		// paths run 070_Piano_brick_01 to 070_Piano_brick_23 with two digits. For example, i = 7
		// gives SFX_BRICK_ROTATED_PIANO_7 and Audio/SFX/070_Piano_brick_07.
		_RegisterMultiple("SFX_BRICK_ROTATED_PIANO_", "Audio/SFX/070_Piano_brick_",1,23);
		// Piano landings are registered separately from the 23 rotation keys, as three
		// hand-written entries numbered 1 to 3.
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_PIANO_1","Audio/SFX/071_Piano_brick_land_01");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_PIANO_2","Audio/SFX/071_Piano_brick_land_02");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_PIANO_3","Audio/SFX/071_Piano_brick_land_03");
		
		
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_MINIBASE","Audio/SFX/072_Spawn_minibase");
		
		ResourceManager.instance.RegisterResource ("SFX_AUTO_ROTATE_START","Audio/SFX/073_Auto_rotate_start");
		ResourceManager.instance.RegisterResource ("SFX_AUTO_ROTATE_1","Audio/SFX/073_Auto_rotate_01");
		ResourceManager.instance.RegisterResource ("SFX_AUTO_ROTATE_2","Audio/SFX/073_Auto_rotate_02");
		ResourceManager.instance.RegisterResource ("SFX_AUTO_ROTATE_3","Audio/SFX/073_Auto_rotate_03");
		ResourceManager.instance.RegisterResource ("SFX_AUTO_BUILD","Audio/SFX/074_Auto_build_loop");
		
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_AUTO_1","Audio/SFX/075_Autobrick_hit_01");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_AUTO_2","Audio/SFX/075_Autobrick_hit_02");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_AUTO_3","Audio/SFX/075_Autobrick_hit_03");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_AUTO_4","Audio/SFX/075_Autobrick_hit_04");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_AUTO_5","Audio/SFX/075_Autobrick_hit_05");
		
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_BALLOON","Audio/SFX/076_Spawn_balloon");
		// SFX_BALLOON_COLLISION reuses the same file as SFX_BRICK_SPAWN, so one clip is registered
		// under both keys.
		ResourceManager.instance.RegisterResource ("SFX_BALLOON_COLLISION","Audio/SFX/004_Brick_spawn");
		ResourceManager.instance.RegisterResource ("SFX_BALLOON_DOWN_1","Audio/SFX/077_Hit_balloon_01");
		ResourceManager.instance.RegisterResource ("SFX_BALLOON_DOWN_2","Audio/SFX/077_Hit_balloon_02");
		
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_ICE_BRICK","Audio/SFX/078_Spawn_icebrick");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_ICE_1","Audio/SFX/079_Ice_brick_hit_01");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_ICE_2","Audio/SFX/079_Ice_brick_hit_02");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_ICE_3","Audio/SFX/079_Ice_brick_hit_03");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_PLACED_ICE_4","Audio/SFX/079_Ice_brick_hit_04");
		
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_LIFE","Audio/SFX/080_Spawn_life_v2");
		ResourceManager.instance.RegisterResource ("SFX_LIFE","Audio/SFX/081_Pickup_life_v2");
		
		ResourceManager.instance.RegisterResource ("SFX_FAST_BRICKS","Audio/SFX/082_Fast_bricks");
		ResourceManager.instance.RegisterResource ("SFX_FAST_BRICK_LOOP","Audio/SFX/083_Drop_fastbricks");
		
		ResourceManager.instance.RegisterResource ("SFX_SPAWN_MIST","Audio/SFX/084_Spawn_fog");
		ResourceManager.instance.RegisterResource ("SFX_HEART_BLINK","Audio/SFX/087_Last_heart_v2");
		// SFX_WIZARD_LOSE points at 089_Wizard_lose_v2, the same path AudioName.LEVEL_DOWN
		// registers further down.
		ResourceManager.instance.RegisterResource ("SFX_WIZARD_LOSE","Audio/SFX/089_Wizard_lose_v2");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_LOST_PUZZLE_1","Audio/SFX/090_Brick_drop_sand_01");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_LOST_PUZZLE_2","Audio/SFX/090_Brick_drop_sand_02");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_LOST_PUZZLE_3","Audio/SFX/090_Brick_drop_sand_03");
		ResourceManager.instance.RegisterResource ("SFX_BRICK_LOST_PUZZLE_4","Audio/SFX/090_Brick_drop_sand_04");
		
		// The bound i < 5 stops the loop at 4, so this registers SFX_BRICK_FALL_1 through
		// SFX_BRICK_FALL_4 for 058_Falling_brick_01 through _04. Calling i.ToString() gives the
		// same text as the string-plus-int loops above.
		for(int i=1;i<5;i++)
		{
			ResourceManager.instance.RegisterResource ("SFX_BRICK_FALL_"+i.ToString(),"Audio/SFX/058_Falling_brick_0"+i.ToString());
		}
		
		ResourceManager.instance.RegisterResource ("AMBIENCE_MENU","Audio/SFX/092_Ambience_menu");
		
		ResourceManager.instance.RegisterResource ("SFX_COUNTDOWN","Audio/SFX/093_Countdown");
		ResourceManager.instance.RegisterResource ("SFX_LASER_START","Audio/SFX/095_Spawn_laser");
		ResourceManager.instance.RegisterResource ("SFX_MENU_CONFIRM","Audio/SFX/096_Menu_confirm");
		ResourceManager.instance.RegisterResource ("SFX_MENU_CANCEL","Audio/SFX/097_Menu_back");
		ResourceManager.instance.RegisterResource ("SFX_CAST_DARK_MAGIC_INTENSE","Audio/SFX/094_Dark_magic_intense");
		
		//SPEECH
		ResourceManager.instance.RegisterResource ("SPEECH_YAY_02","Audio/Speech/yay_02");
		// Speech key suffixes copy the file numbers, which skip values (02, 05, 07, 09). Building
		// one of these keys from a running counter 1, 2, 3 would produce names that were never
		// registered.
		ResourceManager.instance.RegisterResource ("SPEECH_YAY_05","Audio/Speech/yay_05");
		ResourceManager.instance.RegisterResource ("SPEECH_YAY_07","Audio/Speech/yay_07");
		ResourceManager.instance.RegisterResource ("SPEECH_YAY_09","Audio/Speech/yay_09");

		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_CAST_02","Audio/Speech/cast_02");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_CAST_03","Audio/Speech/cast_03");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_CAST_04","Audio/Speech/cast_04");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_CAST_06","Audio/Speech/cast_06");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_CAST_08","Audio/Speech/cast_08");

		
		ResourceManager.instance.RegisterResource ("SPEECH_CAST_SPELL_1","Audio/Speech/wizard_cast_1");
		ResourceManager.instance.RegisterResource ("SPEECH_CAST_SPELL_2","Audio/Speech/wizard_cast_2");
		ResourceManager.instance.RegisterResource ("SPEECH_CAST_SPELL_3","Audio/Speech/wizard_cast_3");
		
		// These keys are renumbered 1 to 3 while the files are sad_01, sad_02 and sad_05, so the
		// third key's number differs from its file's number.
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_DIE_1","Audio/Speech/sad_01");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_DIE_2","Audio/Speech/sad_02");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_DIE_3","Audio/Speech/sad_05");
		
		// The evil short laughs go 01 to 05, then 07 and 08, with no 06 key, while the happy set
		// below has all of 01 to 08.
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_01","Audio/Speech/laugh_evil_short01");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_02","Audio/Speech/laugh_evil_short02");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_03","Audio/Speech/laugh_evil_short03");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_04","Audio/Speech/laugh_evil_short04");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_05","Audio/Speech/laugh_evil_short05");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_07","Audio/Speech/laugh_evil_short07");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_SHORT_08","Audio/Speech/laugh_evil_short08");
		
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_01","Audio/Speech/laugh_happy_short01");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_02","Audio/Speech/laugh_happy_short02");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_03","Audio/Speech/laugh_happy_short03");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_04","Audio/Speech/laugh_happy_short04");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_05","Audio/Speech/laugh_happy_short05");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_06","Audio/Speech/laugh_happy_short06");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_07","Audio/Speech/laugh_happy_short07");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_HAPPY_SHORT_08","Audio/Speech/laugh_happy_short08");
		
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_LONG_01","Audio/Speech/laugh_long_01");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_LONG_02","Audio/Speech/laugh_long_02");
		ResourceManager.instance.RegisterResource ("SPEECH_WIZARD_LAUGH_EVIL_LONG_03","Audio/Speech/laugh_long_03");
		
		// From here on, most keys come from AudioName members instead of literals. The key text is
		// whatever those members hold, and callers that use the same members stay matched without
		// repeating strings.
		ResourceManager.instance.RegisterResource (AudioName.MENU_SELECT_01,"Audio/SFX/051_Select_item_01");
		ResourceManager.instance.RegisterResource (AudioName.MENU_SELECT_02,"Audio/SFX/051_Select_item_02");
		ResourceManager.instance.RegisterResource (AudioName.MENU_SELECT_03,"Audio/SFX/051_Select_item_03");
		ResourceManager.instance.RegisterResource (AudioName.MENU_SELECT_04,"Audio/SFX/051_Select_item_04");
		
		ResourceManager.instance.RegisterResource (AudioName.LIGHTNING_STRIKE_01,"Audio/SFX/099_Ambience_thunderstrikes_01");
		ResourceManager.instance.RegisterResource (AudioName.LIGHTNING_STRIKE_02,"Audio/SFX/099_Ambience_thunderstrikes_02");
		ResourceManager.instance.RegisterResource (AudioName.LIGHTNING_STRIKE_03,"Audio/SFX/099_Ambience_thunderstrikes_03");
		
		ResourceManager.instance.RegisterResource (AudioName.COUNT_UP_LONG,"Audio/SFX/500_count_up_long");
		ResourceManager.instance.RegisterResource (AudioName.COUNT_UP_SHORT,"Audio/SFX/500_count_up_short");
		
		ResourceManager.instance.RegisterResource (AudioName.GONG,"Audio/SFX/100_Gong_v2");
		
		for(int i=1;i<=3;i++)
		{
			// Appends the counter to AudioName.MOVE_LASER_, giving three keys ending in 1, 2 and 3
			// for 106_Laser_move_01 to 106_Laser_move_03.
			ResourceManager.instance.RegisterResource (AudioName.MOVE_LASER_+i,"Audio/SFX/106_Laser_move_0"+i);
		}
		
		for(int i=1;i<=3;i++)
		{
			// Follows the same pattern for AudioName.SPAWN_PUZZLE_BLOCK_, with keys ending 1 to 3
			// and paths 105_Spawn_block_puzzle_01 to _03.
			ResourceManager.instance.RegisterResource (AudioName.SPAWN_PUZZLE_BLOCK_+i,"Audio/SFX/105_Spawn_block_puzzle_0"+i);
		}
		
		ResourceManager.instance.RegisterResource (AudioName.LEVEL_UP,"Audio/SFX/053_Medal_earned_gold");
		// LEVEL_DOWN shares 089_Wizard_lose_v2 with SFX_WIZARD_LOSE above.
		ResourceManager.instance.RegisterResource (AudioName.LEVEL_DOWN,"Audio/SFX/089_Wizard_lose_v2");
		
		// The number is appended to the AudioName.EXPERIENCE_GAINED text, so these five lines make
		// keys ending in 1, 2, 3, 0 and -1. Suffixes 1 and 2 share the 101_XP_Count_250 file, 3
		// maps to 500, 0 to 1000, and -1 to min250. Registration order does not matter for the
		// mapping, which is why 0 can follow 3.
		ResourceManager.instance.RegisterResource (AudioName.EXPERIENCE_GAINED+1,"Audio/SFX/101_XP_Count_250");
		ResourceManager.instance.RegisterResource (AudioName.EXPERIENCE_GAINED+2,"Audio/SFX/101_XP_Count_250");
		ResourceManager.instance.RegisterResource (AudioName.EXPERIENCE_GAINED+3,"Audio/SFX/101_XP_Count_500");
		ResourceManager.instance.RegisterResource (AudioName.EXPERIENCE_GAINED+0,"Audio/SFX/101_XP_Count_1000");
		// Here +-1 is a binary plus followed by a unary minus, so the text appended to the key is
		// "-1".
		ResourceManager.instance.RegisterResource (AudioName.EXPERIENCE_GAINED+-1,"Audio/SFX/101_XP_Count_min250");
		
		ResourceManager.instance.RegisterResource (AudioName.MEDAL_EARNED_SILVER,"Audio/SFX/053_Medal_earned_silver");
		ResourceManager.instance.RegisterResource (AudioName.MEDAL_EARNED_BRONZE,"Audio/SFX/053_Medal_earned_bronze");
		
		for(int i=1;i<=6;i++)
		{
			// Runs for i = 1 to 6 inclusive, pairing MEDAL_EARNED_EMPTY_1 to _6 with
			// 102_4th_place_01 to _06 through the literal "0" prefix.
			ResourceManager.instance.RegisterResource (AudioName.MEDAL_EARNED_EMPTY_+i.ToString(),"Audio/SFX/102_4th_place_0"+i.ToString());
		}
		
		for(int i=1;i<=3;i++)
		{
			// Registers three firework keys, AudioName.FIREWORK_ plus 1 to 3, for 104_Fireworks_01
			// to _03.
			ResourceManager.instance.RegisterResource (AudioName.FIREWORK_+i.ToString(),"Audio/SFX/104_Fireworks_0"+i.ToString());
		}
		
		// TROPHY is a literal while the keys around it use AudioName members, so code asking for
		// it must use the text TROPHY itself.
		ResourceManager.instance.RegisterResource ("TROPHY","Audio/SFX/103_Trophy");
		ResourceManager.instance.RegisterResource (AudioName.ECLIPSE,"Audio/SFX/503_eclipse");
		
		//RULES
		AudioManager.instance.AddAudioRule (new ConcurrentAudioRule ("SFX_GRAS_GROW_1"));
		// Each rule is built from a key string registered earlier in this method: the four
		// GRAS_GROW keys and SFX_SPAWN_MIST. Renaming any of those keys above means renaming it in
		// its rule as well.
		AudioManager.instance.AddAudioRule (new ConcurrentAudioRule ("SFX_GRAS_GROW_2"));
		AudioManager.instance.AddAudioRule (new ConcurrentAudioRule ("SFX_GRAS_GROW_3"));
		AudioManager.instance.AddAudioRule (new ConcurrentAudioRule ("SFX_GRAS_GROW_4"));
		AudioManager.instance.AddAudioRule (new ConcurrentAudioRule ("SFX_SPAWN_MIST"));

		
		// Reports SUCCESS with a null second argument. It is the last statement, so completion is
		// signalled only after every registration and rule call has returned.
		_CommandDone (SUCCESS, null);
	}
	
	/// <summary>
	/// Registers to - from + 1 entries for the inclusive range from to to. If from is greater than
	/// to, the loop body never runs and nothing is registered. The key takes i unchanged, while the
	/// path takes i padded to at least two characters.
	/// </summary>
	void _RegisterMultiple(string audioName, string file, int from, int to)
	{
		for(int i = from; i<=to;i++)
		{
			string rightNo = i.ToString();
			// Only one-character numbers get a leading zero: 5 becomes 05, 12 stays 12 and 100
			// stays 100. A negative such as -3 is already two characters long, so it stays -3.
			if(rightNo.Length == 1)
			{
				rightNo="0"+rightNo;
			}
			// The key uses i, not rightNo, so for i = 5 the key ends in 5 while the path ends in
			// 05.
			ResourceManager.instance.RegisterResource (audioName+i,file+rightNo);
		}		
	}

}
