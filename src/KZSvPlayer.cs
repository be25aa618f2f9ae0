/*
 * Holds account-wide data shared by both characters: a fixed-length attendance calendar with a
 * rotation counter, and the dark-shop slots. Marking the final day advances the counter and
 * rebuilds the calendar.
 */
using UnityEngine;

[System.Serializable]
public class KZSvPlayer
{
    public KZSvUserAttend1 [] _attend1List = new KZSvUserAttend1[KZPlayerData.ATTEND_EVENT1_COUNT];
    KZSvUserAttend1 _attendEvent1 = new KZSvUserAttend1();

    public KZSvDarkShopData[] _darkShopList = new KZSvDarkShopData[KZExcelLoader_DarkShop.DARKSHOP_COUNT];

    public int AttendLotation
    {
        get { return _attendEvent1.Lotation; }
        set 
        {
            // The value wraps after 3. For example, 3 incremented becomes 4, which is stored as 1.
            if (value > 3)
            {
                value = 1;
            }
            _attendEvent1.Lotation = value; 
        }
    }

    public KZSvUserAttend1 [] AttendList
    {
        get { return _attend1List; }
    }

    /// <summary>
    /// Marks the entry whose Day matches; a day with no matching entry changes nothing. On the last
    /// day the mark is made and then at once replaced, because the calendar is rebuilt with every
    /// day unattended.
    /// </summary>
    public void SetAttend1(int day)
    {
        for (int i = 0; i < _attend1List.Length; i++)
        {
            if (_attend1List[i].Day == day)
            {
                _attend1List[i].isAttend = true;
                if (day == KZPlayerData.ATTEND_EVENT1_COUNT)
                {
                    ++AttendLotation;
                    InitAttendEvent1();
                }
                break;
            }
        }
    }

    void InitAttendEvent1()
    {
        for (int i = 0; i < _attend1List.Length; ++i)
        {
            KZSvUserAttend1 attendEvent = new KZSvUserAttend1();
            attendEvent.Day = i + 1;
            attendEvent.isAttend = false;
            _attend1List[i] = attendEvent;
        }
    }
    
    public KZSvDarkShopData[] DarkShopList
    {
        get { return _darkShopList; }
    }
}
