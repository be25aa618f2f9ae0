/*
 * Holds a pattern's block list and a separate list of last blocks.
 */
using UnityEngine;

public class ZGBlockPattern : MonoBehaviour
{
    public ZGBlock[] _blockList;
    public ZGBlock[] _lastBlockList;
}
