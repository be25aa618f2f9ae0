using UnityEngine;

public interface InterfacePlayerStateEffect
{
}
