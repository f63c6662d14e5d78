using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks up to four obstacle positions in the band between the tower top and the target height,
/// using a weighted random draw. It lays out a grid of candidates, one for each whole row and each
/// mirrored x offset, weights each by its offset's chance, then draws without replacement.
/// </summary>
public class PuzzleObstaclePositionGenerator
{
    private const int _MINIMUM_DISTANCE_FROM_LASER = 1;
    private const float _MARGIN_FROM_LASER = 0.2f;
    private const int _VERTICAL_SPREAD = 2;
    private const int _OBJECT_COUNT = 4;

    private static Dictionary<float, float> _offsetChanceMap = new Dictionary<float, float>
    {
        { 6.5f, 2.0f },
        { 5.5f, 0.5f },
        { 4.5f, 0.3f },
        { 3.5f, 0.2f },
        { 2.5f, 0.1f },
        { 1.5f, 0.05f },
        { 0.5f, 0.01f }
    };



    public static Vector3[] GeneratePositions(float towerHeight, float targetHeight, float cameraOffset)
    {  
        // For example, tower 3.2, target 12 and camera offset 2.5 give bottom 5, top 9 and
        // distance 4, so the rows are 5 to 9.
        int bottomGuess = Mathf.CeilToInt(towerHeight) + _MINIMUM_DISTANCE_FROM_LASER;
        int topGuess = Mathf.FloorToInt(targetHeight - cameraOffset);
        int verticalDistance = topGuess - bottomGuess;
        List<Vector3> results = new List<Vector3>();

        List<PuzzleObstacleSpawnStruct> masterList = new List<PuzzleObstacleSpawnStruct>();

        foreach(var offset in _offsetChanceMap.Keys)
        {
            var chance = _offsetChanceMap[offset];
            // The loop is inclusive, so each offset adds 2 × (distance + 1) candidates, 70 in the
            // example across seven offsets. If top is below bottom, no candidates are added.
            for(int i = 0; i <= verticalDistance; i++)
            {
                masterList.Add(new PuzzleObstacleSpawnStruct(chance, offset, bottomGuess + i));
                masterList.Add(new PuzzleObstacleSpawnStruct(chance, -offset, bottomGuess + i));
            }
        }

            for (int i=0; i<_OBJECT_COUNT ; i++)
        {
            // The total is worked out again on each pass because the chosen candidate has been
            // removed.
            float totalProbability = 0;
            foreach(var spawnInfo in masterList)
            {
                totalProbability += spawnInfo.chance;
            }
            float accumulativeProbability = 0;
            // This is a roulette pick: the code walks the running total of weights until it
            // reaches the drawn value, so heavier candidates cover wider parts of the range.
            var selectedProbability = Random.Range(0, totalProbability);

            PuzzleObstacleSpawnStruct selected = null;
            for(int j = 0; j < masterList.Count; j++)
            {
                var spawnInfo = masterList[j];
                accumulativeProbability += spawnInfo.chance;
                if(accumulativeProbability >= selectedProbability)
                {
                    selected = spawnInfo;
                    break;
                }
            }
            if (selected == null)
            {
                // With no candidates left the loop ends early, so fewer than four positions may be
                // returned.
                break;
            }
            masterList.Remove(selected);
            results.Add(new Vector3(selected.x, selected.y));
        }

        
        return results.ToArray();
    }

    private class PuzzleObstacleSpawnStruct
    {
        public PuzzleObstacleSpawnStruct(float chanceIn, float xIn, float yIn)
        {
            chance = chanceIn;
            x = xIn;
            y = yIn;
        }
        public float chance
        {
            get;
            private set;
        }
        public float x
        {
            get;
            private set;
        }
        public float y
        {
            get;
            private set;
        }
    }
}
