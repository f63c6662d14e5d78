/*
 * Computes where each local game view sits on screen. GetGamePosition splits the visible width,
 * measured in units of UNIT_SIZE pixels, into gameCount equal slots separated by
 * GAME_VIEW_PADDING. Each slot gets a normalized camera viewport and a world offset centred on
 * zero. ModifyGamePositionForRatio then fits that viewport into ASPECT_RATIO_RECT, the 16:9 box
 * that _Initialize places inside the real screen. Both public methods call _Initialize first while
 * _INITIALIZED is false.
 */
using UnityEngine;

public class GamePositionHelper {
	public const int   UNIT_SIZE               = 26;
	public const float GAME_ASPECT_RATIO       = 1.7777778f;
	public const int   PIXEL_WIDTH             = 1920;
	public const int   PIXEL_HEIGHT            = 1080;
	public const float SCREEN_WIDTH            = PIXEL_WIDTH / (float)UNIT_SIZE;
	public const float SCREEN_HEIGHT           = PIXEL_HEIGHT / (float)UNIT_SIZE;
	public const int   MIN_GAME_VIEW_WIDTH     = 16;
	/// <summary>
	/// This is integer division, so 16 / 16 gives 1 unit of padding between views.
	/// </summary>
	public const float GAME_VIEW_PADDING       = MIN_GAME_VIEW_WIDTH / 16;

	public static bool  _INITIALIZED = false;

	// If for some reason we need to only show a ratio of the game play area, this is what we will need to change
	public static float VISIBLE_SCREEN_RATIO          = 1f;
	public static float INVISIBLE_HEIGHT_BORDER       = (1-VISIBLE_SCREEN_RATIO) * PIXEL_HEIGHT;
	public static float SCREEN_WIDTH_VISIBLE          = (PIXEL_WIDTH * VISIBLE_SCREEN_RATIO) / UNIT_SIZE;
	/// <summary>
	/// With VISIBLE_SCREEN_RATIO at 1, the first term is 0 and SCREEN_WIDTH_VISIBLE is about 73.85.
	/// The margin is then about 3.42, which leaves exactly 67 units between the two margins.
	/// </summary>
	public static float VIEW_SIDE_MARGIN              = (SCREEN_WIDTH-SCREEN_WIDTH_VISIBLE)*0.5f + (SCREEN_WIDTH_VISIBLE-67f)*0.5f;

	// New Screens will need to calculate their rect offset to keep aspect ratio
	public static Rect ASPECT_RATIO_RECT;

	public GamePositionHelper(){

	}

	private static void _Initialize(){
		float realRatio      = (float)Screen.width/Screen.height;
		float gameRatio      = GAME_ASPECT_RATIO;
		float usableHeight   = 0f;
		float usableWidth    = 0f;

		// A screen wider than 16:9 keeps its full height and is pillarboxed: 2560x1080 gives a
		// usable 1920x1080 and a rect of (0.125, 0, 0.75, 1). A narrower screen keeps its full
		// width and is letterboxed: 1024x768 gives (0, 0.125, 1, 0.75).
		if(realRatio > gameRatio){
			usableHeight  = Screen.height;
			usableWidth   = usableHeight * gameRatio;
		}
		else{
			usableWidth = Screen.width;
			usableHeight = usableWidth / gameRatio;
		}

		float heightRatio = usableHeight/Screen.height;
		float widthRatio  = usableWidth/Screen.width;

		ASPECT_RATIO_RECT = new Rect((1-widthRatio)/2,(1-heightRatio)/2, widthRatio, heightRatio);
	}

	public static GamePositionStruct GetGamePosition(int gameIndex, int gameCount){
		if(!_INITIALIZED){
			_Initialize();
		}

		// With two games, each is (67 - 1) / 2 = 33 units wide, and the second starts at 3.42 + 33
		// + 1 = 37.42.
		float gameWidth    = (SCREEN_WIDTH_VISIBLE-2*VIEW_SIDE_MARGIN-(gameCount-1)*GAME_VIEW_PADDING)/gameCount;
		float gameStartX   = VIEW_SIDE_MARGIN+gameIndex*gameWidth+gameIndex*GAME_VIEW_PADDING;
		float totalStartX  = VIEW_SIDE_MARGIN;
		float totalEndX    = VIEW_SIDE_MARGIN+(gameCount-1)*gameWidth+(gameCount-1)*GAME_VIEW_PADDING;
		// This is half the distance between the first and last slot starts, negated, so the
		// offsets come out symmetric about zero: for two games they are -17 and 17.
		float totalMidX    = -(totalEndX - totalStartX)/2;

		Rect  viewPortRect = new Rect(gameStartX/SCREEN_WIDTH_VISIBLE, 0, gameWidth/SCREEN_WIDTH_VISIBLE, 1);
		Vector3 gamePos    = new Vector3(gameStartX+totalMidX-VIEW_SIDE_MARGIN, 0);


		return ModifyGamePositionForRatio(new GamePositionStruct(viewPortRect, gamePos, gameWidth));
	}

	public static GamePositionStruct ModifyGamePositionForRatio(GamePositionStruct gamePosition){
		if(!_INITIALIZED){
			_Initialize();
		}

		Rect viewPort = gamePosition.viewPort;

		// Maps the full-screen viewport position into ASPECT_RATIO_RECT. For example, x 0.5 inside
		// (0.125, 0, 0.75, 1) becomes 0.125 + 0.5 * 0.75 = 0.5.
		Vector2 position = new Vector2(
			ASPECT_RATIO_RECT.xMin+viewPort.position.x*ASPECT_RATIO_RECT.width,
			ASPECT_RATIO_RECT.yMin+viewPort.position.y*ASPECT_RATIO_RECT.height
		);

		Vector2 size = new Vector2(
			viewPort.width*ASPECT_RATIO_RECT.width,
			viewPort.height*ASPECT_RATIO_RECT.height
		);

		// The struct parameter is a copy, so the caller only sees this change through the returned
		// value.
		gamePosition.viewPort = new Rect(position, size);

		return gamePosition;
	}
}

public struct GamePositionStruct {
	public Rect viewPort;
	public Vector3 gamePosition;
	public float gameViewWidth;

	public GamePositionStruct(Rect viewPortIn, Vector3 gamePositionIn, float gameViewWidthIn){
		viewPort      = viewPortIn;
		gamePosition  = gamePositionIn;
		gameViewWidth = gameViewWidthIn;
	}
}
