/*
 * An empty MyMono subclass with no behaviour of its own.
 */
using UnityEngine;

public class ClickedStartAd : MyMono
{
}
