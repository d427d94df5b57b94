/*
 * Wraps a bool in a reference type so holders share one value.
 */
using UnityEngine;

public class MyBool
{
    public bool Value { get; set; }

    public MyBool()
    {

    }
}
