/*
 * Empty abstract layer over InAppAndroid that adds no members.
 */
using UnityEngine;

//
//	main android Class for IAP
//
public abstract class InAppCore : InAppAndroid 
{
	protected InAppCore()
	{
	}

}
