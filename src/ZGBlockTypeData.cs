/*
 * Serializable pairing of a BLOCK_OBJECT type with a percent value that defaults to 100.
 */
using UnityEngine;
using System;

[Serializable]
public class            ZGBlockTypeData
{
    public      BLOCK_OBJECT            _blockType;
    public      int                     _percent = 100;
}
