using UnityEngine;

public interface InterfacePlayerStateEffect
{
    void Init(SpriteRenderer head, SpriteRenderer body);
    void Play(float deltaTime);
    void Stop();
}
