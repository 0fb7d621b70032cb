/*
 * Spawns groups of AI vehicle prefabs ahead of the player on a left band (negative X, turned 180
 * degrees) and a right band (positive X, unrotated), plus one marker object per side placed
 * further up the road. Start fills the lateral position tables and the eight fixed 4-by-2
 * occupancy grids. startGame then finds the player and calls newCars. newCars reads the public
 * isNewleftCar and isNewRightCar flags, spawns one randomly chosen grid for each flagged side and
 * clears that side's flag. startSpecialTime widens the vehicle pick to include index 7 and arms a
 * one-shot roll that can force that index; endingSpecialTime narrows the pick back, and destroyAll
 * removes spawned objects by tag.
 */
using UnityEngine;

public class producedAICar : MonoBehaviour {

    /// <summary>
    /// Used in Start to build leftOrRightCarPositionX, giving the lateral offsets 0, -0.7 and 0.7.
    /// </summary>
    private const float carWidth = 0.7f;

    /// <summary>
    /// Outer loop bound in newCars, so i runs from 0 to 3. Row i is placed i * aiCarAndcarDistance
    /// further along Z, which puts the four rows 70 units apart.
    /// </summary>
    private int rowCount = 4; //左右出車量を一度に出す最大
    /// <summary>
    /// Inner loop bound, so j is 0 or 1. Column 0 picks a position index from 3 to 7 and column 1
    /// from 0 to 2, so the column decides which part of each position table a vehicle comes from.
    /// </summary>
    private int columnCount = 2; //左右それぞれ2 or 3本ずつ

    //車の間隔
    private int aiCarAndcarDistance = 70;

    //カメラからどのくらい離れた場所で車を作るか
    private int cameraDistance = 250;

    //車の長さ
    private float carLength = 30f;

    /// <summary>
    /// Indexed by the vehicle number newCars rolls. That number is 0 to 6 normally, and 0 to 7
    /// while maxCarCount is 8 or after a forced special pick, so this array needs eight entries for
    /// index 7 to resolve.
    /// </summary>
    public GameObject[] AIcars; //車出力用

	/// <summary>
	/// Element 0 is spawned for the left side, turned -180 degrees about Y, and element 1 for the
	/// right side, unrotated. Both are placed at X 0, Y 1 and 385 units ahead of the player.
	/// </summary>
	public GameObject[] areaLeftRight; //左右の車侵入エリア指定
	/// <summary>
	/// Occupancy grids indexed [row, column], where a non-zero cell spawns one vehicle in that row
	/// and column. leftcars to leftcars3 serve the left side and rightcars to rightcars3 the right
	/// side, and the random area number 0 to 3 picks which grid of each set is used.
	/// </summary>
	private int[,] leftcars;
	private int[,] leftcars1;
	private int[,] leftcars2;
	private int[,] leftcars3;
    private int[,] rightcars;
    private int[,] rightcars1;
    private int[,] rightcars2;
    private int[,] rightcars3;

    //Player
    public GameObject player;

    //自分のz軸ではなく　他車両を動かすことによってプレイヤーを前へ移動させているように感じさせているため
    private int aiCarMoveDistance;
    float _time;

    /// <summary>
    /// Exclusive upper bound for the vehicle roll, so 7 gives indexes 0 to 6. startSpecialTime
    /// raises it to 8, which lets index 7 also come from the plain roll, and endingSpecialTime
    /// lowers it back to 7.
    /// </summary>
    private int maxCarCount = 7;

    public bool isSpecialTime;

    //横向き区画によってX軸が変わる
    private float[] leftOrRightCarPositionX;

    //車が生成できるX軸の範囲
    private float[] bigCarPositionX;
    /// <summary>
    /// Each position table holds eight X values for the left side: indexes 0 to 2 lie closer to x =
    /// 0 and 3 to 7 farther out. newCars uses bigCarPositionX for vehicle 0, smallTruckPositionX
    /// for vehicle 1 and bus_26 for every other vehicle, and negates the value for the right side.
    /// </summary>
    private float[] smallTruckPositionX;
    private float[] bus_26;

    //左右の車侵入確認
    public bool isNewleftCar;
    /// <summary>
    /// When a flag is true, the next newCars call spawns that side's marker and vehicle group and
    /// then clears the flag. startGame sets both flags.
    /// </summary>
    public bool isNewRightCar;

    //レベルごとに減らしていくのに必要
    public bool _isgameOver = false;

    /// <summary>
    /// Assigned in Start, so it is null until some instance has started. If more than one instance
    /// starts, the last one to start is the one stored.
    /// </summary>
    public static producedAICar m_producedAICar;//自分自身を保存する用の変数 シングルトン

    /// <summary>
    /// One-shot switch set by startSpecialTime. The first vehicle newCars places while it is true
    /// runs the special roll and clears it, so at most one vehicle per startSpecialTime call can be
    /// forced to index 7 through this roll.
    /// </summary>
    public bool isSpecial = false;
    /// <summary>
    /// Holds the num passed to startSpecialTime. newCars reads it to choose the roll: 1 forces
    /// index 7, other odd values give a 50 percent chance and even values a 75 percent chance.
    /// </summary>
    int _specialCount = 0;
    /// <summary>
    /// 変わった車がどのくらいの確率で出るか
    /// </summary>
    int _Probability = 1;

    /// <summary>
    /// Builds the position tables and grids and stores this instance in the static field. newCars
    /// indexes every table and grid, so startGame, which calls newCars directly, must only be
    /// called after this object has started.
    /// </summary>
    void Start () {
        m_producedAICar = this;

        // newCars draws position indexes from 0 to 7, so each of these three tables needs eight
        // entries.
        bigCarPositionX = new float[]{ -2f, -2.175f, -2.35f, -6.35f, -6.525f, -6.7f,-7.35f, -8f };
        smallTruckPositionX = new float[] { -1.7f, -2.175f, -2.65f, -6.05f, -6.525f, -7f,-7.65f, -8.3f };
        bus_26 = new float[] { -1.3f, -2.175f, -3.05f, -5.65f, -6.525f, -7.4f,-8.05f, -8.7f };
        // Offsets 0, -0.7 and 0.7, derived from carWidth.
        leftOrRightCarPositionX = new float[] { 0f, -carWidth, carWidth };

        // The grid literals must stay 4 by 2 to match rowCount and columnCount. A smaller grid
        // throws IndexOutOfRangeException in the loops.
        leftcars = new int[,]{ {0,1},{0,1},{0,0},{0,1}};
        leftcars1 = new int[,] {{0,1},{0,0},{1,0},{0,0}};
        leftcars2 = new int[,] {{1,0},{0,0},{0,1},{1,0}};
        leftcars3 = new int[,] {{1,0},{0,0},{0,1},{0,0}};
        rightcars = new int[,] { { 1, 0 }, { 0, 1 }, { 0, 0 }, { 1, 0 } };
        rightcars1 = new int[,] { { 0, 1 }, { 0, 0 }, { 0, 1 }, { 0, 1 } };
        rightcars2 = new int[,] { { 0, 1 }, { 0, 1 }, { 0, 0 }, { 1, 0 } };
        rightcars3 = new int[,] { { 0, 1 }, { 0, 0 }, { 1, 0 }, { 0, 0 } };
    }


    /// <summary>
    /// Draws one area number per call and shares it between both sides, so area 2 means leftcars2
    /// and rightcars2 together. For every non-zero grid cell it rolls a vehicle, may override it
    /// through the special roll, rolls a position index from the cell's column and instantiates the
    /// prefab. Each flag is cleared after its side is placed, so a second call with no flag set
    /// spawns nothing.
    /// </summary>
    public void newCars()
    {

        //横を通り過ぎた車をdestroy
        if (isNewleftCar)
        {
            // The left marker sits 385 units past the player's Z. That falls between the row-1
            // vehicles at +350 and the row-2 vehicles at +420 when aiCarMoveDistance is 0. Markers
            // and vehicles both read the player's current Z.
            Instantiate(areaLeftRight[0], new Vector3(0f, 1f, player.transform.position.z + 385), Quaternion.Euler(0, -180, 0));
        }
        if (isNewRightCar)
        {
            // The right marker uses element 1 with no rotation, at the same spot as the left
            // marker.
            Instantiate(areaLeftRight[1], new Vector3(0f, 1f, player.transform.position.z + 385), Quaternion.identity);
        }

        int newArea;

        //どの区画で車を出すか
        newArea = Random.Range(0, 4);


        if (isNewleftCar)
        {

            // The four cases differ only in which left grid they read. A change made to one case
            // has to be copied to the others.
            switch (newArea)
            {
                case 0:

                    // Walks the grid row by row. The row index i sets the distance along Z, and
                    // the column index j sets which position indexes are allowed.
                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // leftcars has cells (0,1), (1,1) and (3,1) set. Area 0 on the left
                            // therefore spawns three vehicles, all in the inner column, in rows 0,
                            // 1 and 3.
                            if (leftcars[i, j] != 0)
                            {
                                //どの車を出すかランダム
                                int newCar = Random.Range(0, maxCarCount);
                                //0はBusSchool,1はサファリ,2はTrain,3はBusYou26,4はtrain_SurEb31,5はtrain_Him,6はsurEb31

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    // Random.Range(0, 100) yields 0 to 99. The test <= 49 matches
                                    // 50 of those 100 values (50 percent), and <= 74 matches 75 of
                                    // them (75 percent).
                                    int Probability = Random.Range(0, 100);
                                    // Odd values other than 1 take the 50 percent branch, and even
                                    // values, including 0, take the 75 percent branch. In C# a
                                    // negative odd value leaves a remainder of -1, so it matches
                                    // no branch and keeps the plain roll.
                                    if(_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if(_specialCount % 2 == 1)
                                    {
                                        if(Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if(_specialCount % 2 == 0)
                                    {
                                        if(Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    // Cleared whether or not the roll forced index 7, so only the
                                    // first vehicle placed after startSpecialTime gets the roll.
                                    // Every grid has at least one set cell, so any call that
                                    // spawns a side uses up the roll, with the left side taking it
                                    // before the right.
                                    isSpecial = false;
                                }

                                // Both values j can take while columnCount is 2 overwrite this
                                // initial 0.
                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    // Column 0 takes index 3 to 7, since the upper bound is
                                    // excluded. These are the outer positions farther from x = 0;
                                    // for bus_26 they run from -5.65 to -8.7.
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    // Column 1 takes index 0 to 2, the inner positions. For
                                    // bigCarPositionX these run from -2 to -2.35.
                                    newPos = Random.Range(0, 3);
                                }

                                // Z is i * 70 + player Z + 250 + 30 + aiCarMoveDistance. With the
                                // player at Z 100, aiCarMoveDistance 0 and row 2, that gives 140 +
                                // 100 + 280 = 520. Left vehicles are turned 180 degrees about Y. A
                                // vehicle number that matched no case would spawn nothing.
                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 1://サファリヘリ
                                        // Vehicle 1 uses smallTruckPositionX. Its inner indexes 0
                                        // to 2 give -1.7 to -2.65, a wider spread than the -2 to
                                        // -2.35 of bigCarPositionX.
                                        Instantiate(AIcars[newCar], new Vector3(smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 2://電車
                                        // Vehicles 2 to 7 share bus_26, whose inner entries have
                                        // the widest spread, from -1.3 to -3.05.
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 3://バスユー26
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 4:

                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 7:
                                        // Index 7 is reached only through the special roll or
                                        // while maxCarCount is 8. It needs AIcars to hold at least
                                        // eight entries.
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                }

                            }


                        }
                    }
                    break;
                case 1:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,1) and (2,0) are set, giving two vehicles: an inner one in
                            // row 0 at +280 and an outer one in row 2 at +420 past the player's Z,
                            // with aiCarMoveDistance at 0.
                            if (leftcars1[i, j] != 0)
                            {
                                //どの車を出すかランダム
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    // As in every layout, num 1 forces car 7.
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 4:

                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                }
                            }


                        }
                    }
                    break;
                case 2:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,0), (2,1) and (3,0) are set, giving three vehicles: outer
                            // ones in rows 0 and 3 and an inner one in row 2.
                            if (leftcars2[i, j] != 0)
                            {
                                //どの車を出すかランダム
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 4:

                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                }
                            }


                        }
                    }
                    break;
                case 3:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,0) and (2,1) are set, giving an outer vehicle in row 0 and
                            // an inner one in row 2.
                            if (leftcars3[i, j] != 0)
                            {
                                //どの車を出すかランダム
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 4:

                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.Euler(new Vector3(0, 180, 0)));
                                        break;
                                }

                            }


                        }
                    }
                    break;

            }

            // Cleared after the whole left group is placed. A later call places no left group
            // unless the flag is set again.
            isNewleftCar = false;
        }
        // The right side uses the same area number, vehicle roll and special logic as the left. It
        // negates every X so vehicles land on the mirror side at positive X, and it spawns them
        // unrotated.
        if (isNewRightCar)
        {
            //横を通る場合 x allow = 0.7  war = carwidth
            switch (newArea)
            {

                case 0:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,0), (1,1) and (3,0) are set, giving outer vehicles in rows
                            // 0 and 3 and an inner one in row 1.
                            if (rightcars[i, j] != 0)
                            {
                                // The right side rolls its own vehicles. Only the shared area
                                // number and the special state carry over from the left side.
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    // If the left side was also flagged in this call, isSpecial
                                    // was already cleared there, so this roll does not run.
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    // This is the same column split as the left. After negation,
                                    // column 0 lands at X 5.65 to 8.7 for bus_26 and column 1 at
                                    // 1.3 to 3.05.
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        // Negating the left table mirrors the position: index 3 of
                                        // bigCarPositionX, -6.35, becomes 6.35.
                                        // Quaternion.identity keeps the prefab's own facing, in
                                        // contrast to the 180-degree turn on the left.
                                        Instantiate(AIcars[newCar], new Vector3(-bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(- smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 4:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                }
                            }


                        }
                    }
                    break;

                case 1:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,1), (2,1) and (3,1) are set, giving three inner vehicles in
                            // rows 0, 2 and 3.
                            if (rightcars1[i, j] != 0)
                            {
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(-bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(-smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 4:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                }
                            }

                        }
                    }
                    break;

                case 2:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,1), (1,1) and (3,0) are set, giving inner vehicles in rows
                            // 0 and 1 and an outer one in row 3.
                            if (rightcars2[i, j] != 0)
                            {
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(-bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(-smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 4:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 5: 
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                }
                            }

                        }
                    }
                    break;

                case 3:

                    for (int i = 0; i < rowCount; i++)
                    {
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Cells (0,1) and (2,0) are set, giving an inner vehicle in row 0 and
                            // an outer one in row 2.
                            if (rightcars3[i, j] != 0)
                            {
                                int newCar = Random.Range(0, maxCarCount);

                                //特殊ルールのとき
                                if (isSpecial)
                                {
                                    int Probability = Random.Range(0, 100);
                                    if (_specialCount == 1)
                                    {
                                        newCar = 7;
                                    }
                                    else if (_specialCount % 2 == 1)
                                    {
                                        if (Probability <= 49)
                                        {
                                            newCar = 7;
                                        }
                                    }
                                    else if (_specialCount % 2 == 0)
                                    {
                                        if (Probability <= 74)
                                        {
                                            newCar = 7;
                                        }
                                    }

                                    isSpecial = false;
                                }

                                int newPos = 0;

                                //横を通る場合 y はposition z
                                if (j == 0)
                                {
                                    newPos = Random.Range(3, 8);
                                }
                                else if (j == 1)
                                {
                                    newPos = Random.Range(0, 3);
                                }

                                switch (newCar)
                                {
                                    case 0: //バス　学校
                                        Instantiate(AIcars[newCar], new Vector3(-bigCarPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 1:
                                        Instantiate(AIcars[newCar], new Vector3(-smallTruckPositionX[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 2:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 3:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 4:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 5:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                    case 6:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;
                                    case 7:
                                        Instantiate(AIcars[newCar], new Vector3(-bus_26[newPos], 0f, i * aiCarAndcarDistance + player.transform.position.z + cameraDistance + carLength + aiCarMoveDistance), Quaternion.identity);
                                        break;

                                }
                            }


                        }
                    }
                    break;

            }

            // Cleared after the right group is placed, in the same way as the left flag.
            isNewRightCar = false;
        }

        
    }

    /// <summary>
    /// RuleManagerからよばれる
    /// 特殊ルールが始まる
    /// </summary>
    public void startSpecialTime(int num)
    {
        // Raising the bound to 8 lets the plain roll in newCars also return 7, on top of the
        // forced pick.
        maxCarCount = 8;
        // Arms the one-shot roll. It stays armed until newCars places a vehicle, even across a
        // call to endingSpecialTime.
        isSpecial = true;
        // A later call replaces the stored num and re-arms the roll, so only the latest num counts
        // for the next vehicle placed.
        _specialCount = num;
        // num 1 keeps _Probability at 1. Any other value sets it to 100. newCars does not read it:
        // its special roll uses its own 50% and 75% chances.
        if (num == 1)
        {
            _Probability = 1;
        }
        else if (num % 2 == 1)
        {
            _Probability = 100;
        }
        else if (num % 2 == 0)
        {
            _Probability = 100;
        }

        _specialCount = num;
    }

    /// <summary>
    /// RuleManagerから呼ばれる
    /// 特殊ルールが終わる
    /// </summary>
    public void endingSpecialTime()
    {
        // Only the bound is restored. isSpecial and _specialCount keep their values, so a roll
        // that is still armed applies to the next vehicle placed.
        maxCarCount = 7;
    }

    /// <summary>
    /// 自分自身を返す
    /// RuleManagerで使われる
    /// </summary>
    /// <returns></returns>
    public static producedAICar getInstance()
    {
        // Returns null until an instance has run Start.
        return m_producedAICar;
    }

    /// <summary>
    /// 出ている車をすべて破壊する
    /// RuleManagerで使われる
    /// </summary>
    public void destroyAll()
    {
        // Collects objects tagged AI, leftArea and rightArea first, then destroys them. Unity
        // defers Destroy to the end of the frame, so these objects still exist for the rest of
        // this frame. Each tag must be defined in the project, or FindGameObjectsWithTag throws.
        GameObject[] aiCars = GameObject.FindGameObjectsWithTag("AI");
        GameObject[] leftAreas = GameObject.FindGameObjectsWithTag("leftArea");
        GameObject[] rightAreas = GameObject.FindGameObjectsWithTag("rightArea");

        for (int i = 0; i < aiCars.Length; i++)
        {
            Destroy(aiCars[i]);
        }

        for (int i = 0; i < leftAreas.Length; i++)
        {
            Destroy(leftAreas[i]);
        }

        for (int i = 0; i < rightAreas.Length; i++)
        {
            Destroy(rightAreas[i]);
        }
    }

    /// <summary>
    /// RuleManagerで使われる
    /// ゲームを始める合図
    /// 初期車両も出してる
    /// </summary>
    public void startGame()
    {
        // Both flags are set so the first newCars call places a marker and a vehicle group on each
        // side.
        isNewleftCar = true;
        isNewRightCar = true;

        // Replaces any player assigned in the inspector with the object tagged Player. If none is
        // found, player becomes null and newCars throws when it reads the player's position.
        player = GameObject.FindGameObjectWithTag("Player");

        // Runs after the player lookup because every Z in newCars starts from the player's
        // position. It also relies on Start having filled the tables and grids.
        newCars();
    }

}
