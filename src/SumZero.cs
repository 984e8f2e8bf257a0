/*
 * OnClick logs whether any two entries of the array a add up to zero. IsSumTwoZero records each
 * value seen in a dictionary and returns as soon as the negation of the current value was seen
 * before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SumZero : MonoBehaviour
{
    public int[] a;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    bool IsSumTwoZero(int[] a)
    {
        Dictionary<int, bool> dic = new Dictionary<int, bool>();

        foreach (int val in a)
        {
            try
            {
                // A missing key throws, and the catch records the value. Example: for 3, 5, -3,
                // the third lookup finds 3 and returns true.
                if (dic[-val])
                    return true;
            }
            catch (Exception e)
            {
                dic[val] = true;
            }
        }

        return false;
    }

    bool IsSumThreeZero(int[] a)
    {
        Dictionary<int, bool> dic = new Dictionary<int, bool>();

        for (int i = 0; i < a.Length - 2; i++)
        {

        }

        return false;
    }

    public void OnClick()
    {
        Debug.Log(IsSumTwoZero(a));


    }
}
