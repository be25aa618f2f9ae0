/*
 * Power-up text that plays the base rise-and-fade-in animation unchanged.
 */
using UnityEngine;
using System.Collections;

public class ZGBuffFontEffect_PowerUp : ZGBuffFontEffect 
{
    protected override IEnumerator Coroutine()
	{
		return base.Coroutine();
	}
}
