/*
 * Drives a five-segment nitro gauge. While N2oAdd is true and the game is not paused, FixedUpdate
 * fills segments in order 1 to 5 by UiBarAdd per tick; when N2oAdd is false it drains from the
 * highest non-empty segment down in 0.05 steps, limited by a cap taken from the car's speed. Init
 * runs once on the first FixedUpdate and picks UiBarAdd from the selected car and its nitrogen
 * level. During either guide flag all five segments are forced full every tick.
 */
using UnityEngine;


public class UIBar : MonoBehaviour
{

    int carspeedNum;//实际小车速度值
    //游戏中UI的5个格子
    public GameObject UI_Bar1;
    public GameObject UI_Bar2;
    public GameObject UI_Bar3;
    public GameObject UI_Bar4;
    public GameObject UI_Bar5;
    public UIProgressBar UIBar_Value1;
    public UIProgressBar UIBar_Value2;
    public UIProgressBar UIBar_Value3;
    public UIProgressBar UIBar_Value4;
    public UIProgressBar UIBar_Value5;
    //按下的时候UI增加的量
    public float UiBarAdd;//计算出值
    //选择进入游戏加载已拥有的资源
    bool TurnOnInit = false;
    //车的ID
    public int CarID;
    /// <summary>
    /// Total of the five segment values, 0 to 5, refreshed only while filling and read by the drain
    /// branch to bound MaxUibar.
    /// </summary>
    public float uibarNUM_ing;
    //道具除的值
    public int uibarNum;
    /// <summary>
    /// Drain cap in whole segments, compared with uibarNum / 100 by integer division; it stays 0
    /// until first set, which blocks the regular drain steps.
    /// </summary>
    int MaxUibar;
    /// <summary>
    /// Set when a drain step hits segment 5 and cleared only when segment 1 reads exactly 0.
    /// </summary>
    bool isDrainFromBar5;
    public bool N2oAdd = true;

    //控制按下时加多少
    float SpeedN2o_1 = 0.0066f;
    float SpeedN2o_2 = 0.0074f;
    float SpeedN2o_3 = 0.0083f;
    float SpeedN2o_4 = 0.0095f;
    float SpeedN2o_5 = 0.0111f;
    float SpeedN2o_6 = 0.0133f;
    void Start()
    {
        // Overwrites any progress bars assigned in the inspector with the ones on the UI_Bar
        // objects.
        UIBar_Value1 = UI_Bar1.GetComponent<UIProgressBar>();
        UIBar_Value2 = UI_Bar2.GetComponent<UIProgressBar>();
        UIBar_Value3 = UI_Bar3.GetComponent<UIProgressBar>();
        UIBar_Value4 = UI_Bar4.GetComponent<UIProgressBar>();
        UIBar_Value5 = UI_Bar5.GetComponent<UIProgressBar>();

    }

    void FixedUpdate()
    {

        if (StaticInfo.Profile != null)
        {
            // Forcing full happens before the fill and drain logic on the same tick.
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2)
            {
                UIBar_Value1.Value = 1;
                UIBar_Value2.Value = 1;
                UIBar_Value3.Value = 1;
                UIBar_Value4.Value = 1;
                UIBar_Value5.Value = 1;
            }
        }
        //初始化只轮寻一次
        if (!TurnOnInit)
        {
            // Init dereferences StaticInfo.Profile, so a profile must exist by the first
            // FixedUpdate.
            Init();

            TurnOnInit = true;
        }
        if (N2oAdd == true && !StaticInfo.IsGamePause)
        {
            // The sum is taken before this tick's addition; the chain below then adds only to the
            // first segment not at exactly 1.
            uibarNUM_ing = UIBar_Value1.Value + UIBar_Value2.Value + UIBar_Value3.Value + UIBar_Value4.Value + UIBar_Value5.Value;
            //进度条按下的时候逐渐加深5格
            if (UIBar_Value1.Value != 1) {UIBar_Value1.Value += UiBarAdd;}
			else if (UIBar_Value2.Value != 1 && N2oAdd == true && UIBar_Value1.Value == 1) {UIBar_Value2.Value += UiBarAdd;}
			else if (UIBar_Value3.Value != 1 && UIBar_Value2.Value == 1) {UIBar_Value3.Value += UiBarAdd;}
			else if (UIBar_Value4.Value != 1 && UIBar_Value3.Value == 1) {UIBar_Value4.Value += UiBarAdd;}
			else if (UIBar_Value5.Value != 1 && UIBar_Value4.Value == 1) {UIBar_Value5.Value += UiBarAdd;}

        }
        else
        {
            if (!N2oAdd)//抬起的时候根据小车速度变化，从第五格开始逐渐减少
            {
                carspeedNum = StaticInfo.Player.GetComponent<CarControl>().speed_Num;//实时小车速度						
                // MaxUibar takes the car speed only when the speed does not exceed the filled
                // total: total 3.4 with speed 3 sets 3, speed 4 keeps the old cap.
                if (uibarNUM_ing - carspeedNum >= 0)
                {
                    MaxUibar = carspeedNum;
                }
                Speed_Down();
            }
        }
    }


    /// <summary>
    /// Each call lowers only the highest non-zero segment by 0.05, and only while uibarNum / 100
    /// &lt; MaxUibar.
    /// </summary>
    void Speed_Down()
    {
        if (UIBar_Value5.Value != 0)
        {

            // With MaxUibar 2 and uibarNum starting at 0, steps run while uibarNum is 0 to 195: 40
            // steps, two segments' worth.
            if (UIBar_Value5.Value > 0 && uibarNum / 100 < MaxUibar)
            {
                UIBar_Value5.Value -= 0.05f;
                uibarNum = uibarNum + 5;
                isDrainFromBar5 = true;
            }

        }
        else if (UIBar_Value4.Value != 0)
        {
            if (UIBar_Value5.Value == 0 && UIBar_Value4.Value > 0 && uibarNum / 100 < MaxUibar)
            {
                UIBar_Value4.Value -= 0.05f;
                uibarNum = uibarNum + 5;
            }

        }
        else if (UIBar_Value3.Value != 0)
        {
            if (UIBar_Value4.Value == 0 && UIBar_Value3.Value > 0 && uibarNum / 100 < MaxUibar)
            {
                UIBar_Value3.Value -= 0.05f;
                uibarNum = uibarNum + 5;
            }
        }
        else if (UIBar_Value2.Value != 0)
        {
            if (UIBar_Value2.Value > 0 && UIBar_Value3.Value == 0 && uibarNum / 100 < MaxUibar)
            {
                UIBar_Value2.Value -= 0.05f;
                uibarNum = uibarNum + 5;
            }

        }
        else if (UIBar_Value1.Value != 0)
        {
            if (isDrainFromBar5)
            {
                if (UIBar_Value2.Value == 0 && UIBar_Value1.Value >= 0 && uibarNum / 100 < MaxUibar)
                {
                    UIBar_Value1.Value -= 0.05f;
                    uibarNum = uibarNum + 5;
                    if (UIBar_Value1.Value == 0)
                    {
                        isDrainFromBar5 = false;
                    }
                }
            }
            else
            {
                if (UIBar_Value2.Value == 0 && UIBar_Value1.Value >= 0 && uibarNum / 100 < MaxUibar)
                {
                    UIBar_Value1.Value -= 0.05f;
                    uibarNum = uibarNum + 5;
                    if (UIBar_Value1.Value == 0)
                    {
                        isDrainFromBar5 = false;
                    }
                }
                // Runs only when the step above was skipped because the cap was reached: a segment
                // 1 at exactly 1 still loses 0.05 without checking the cap.
                if (UIBar_Value1.Value == 1 && UIBar_Value2.Value == 0)
                {
                    UIBar_Value1.Value -= 0.05f;
                    uibarNum = uibarNum + 5;

                }

            }
        }

    }

    /// <summary>
    /// 资源初始化
    /// </summary>
    void Init()
    {

        // Car 0 reads Nitrogen_Lady (levels 7, 9, 13, 15, 17), car 1 Nitrogen_Yellow and any other
        // ID Nitrogen_Boss (levels 6 to 10); those levels pick SpeedN2o_2 to _6 in order and
        // anything else SpeedN2o_1, so Yellow 8 gives 0.0083.
        CarID = SelectPlayerInit.curPlayerCar;
        //lady
        if (CarID == 0)
        {
            if (StaticInfo.Profile.Nitrogen_Lady == 7)
            {
                UiBarAdd = SpeedN2o_2;
            }
            else if (StaticInfo.Profile.Nitrogen_Lady == 9)
            {
                UiBarAdd = SpeedN2o_3;
            }
            else if (StaticInfo.Profile.Nitrogen_Lady == 13)
            {
                UiBarAdd = SpeedN2o_4;
            }
            else if (StaticInfo.Profile.Nitrogen_Lady == 15)
            {
                UiBarAdd = SpeedN2o_5;
            }
            else if (StaticInfo.Profile.Nitrogen_Lady == 17)
            {
                UiBarAdd = SpeedN2o_6;
            }
            else
            {
                UiBarAdd = SpeedN2o_1;
            }
        }
        else if (CarID == 1)
        {
            if (StaticInfo.Profile.Nitrogen_Yellow == 6)
            {
                UiBarAdd = SpeedN2o_2;
            }
            else if (StaticInfo.Profile.Nitrogen_Yellow == 7)
            {
                UiBarAdd = SpeedN2o_3;
            }
            else if (StaticInfo.Profile.Nitrogen_Yellow == 8)
            {
                UiBarAdd = SpeedN2o_4;
            }
            else if (StaticInfo.Profile.Nitrogen_Yellow == 9)
            {
                UiBarAdd = SpeedN2o_5;
            }
            else if (StaticInfo.Profile.Nitrogen_Yellow == 10)
            {
                UiBarAdd = SpeedN2o_6;
            }
            else
            {
                UiBarAdd = SpeedN2o_1;
            }
        }
        else
        {
            if (StaticInfo.Profile.Nitrogen_Boss == 6)
            {
                UiBarAdd = SpeedN2o_2;
            }
            else if (StaticInfo.Profile.Nitrogen_Boss == 7)
            {
                UiBarAdd = SpeedN2o_3;
            }
            else if (StaticInfo.Profile.Nitrogen_Boss == 8)
            {
                UiBarAdd = SpeedN2o_4;
            }
            else if (StaticInfo.Profile.Nitrogen_Boss == 9)
            {
                UiBarAdd = SpeedN2o_5;
            }
            else if (StaticInfo.Profile.Nitrogen_Boss == 10)
            {
                UiBarAdd = SpeedN2o_6;
            }
            else
            {
                UiBarAdd = SpeedN2o_1;
            }
        }
       
    }
}
