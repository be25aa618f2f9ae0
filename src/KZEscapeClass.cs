/*
 * Keeps a stack of close actions for the Escape key. Push ignores an action that is already on the
 * stack. Pop(close) pops the top entry whenever close is anywhere in the stack. Pop() returns null
 * when the stack is empty.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public static class KZEscapeClass
{
    static Stack<Action> _actionStack = new Stack<Action>();

    /// <summary>
    /// 초기화 작업
    /// 스택에 쌓인 닫기 동작을 비운다.
    /// </summary>
    public static void Init()
    {
        _actionStack.Clear();
    }

    public static void Push(Action close)
    {
        if (!_actionStack.Contains(close))
        {
            _actionStack.Push(close);
        }
    }

    public static Action Pop(Action close)
    {
        if (_actionStack.Contains(close))
        {
            return _actionStack.Pop();
        }

        return null;
    }

    public static Action Pop()
    {
        if(_actionStack.Count > 0)
        {
            return _actionStack.Pop();
        }

        return null;
    }
}
