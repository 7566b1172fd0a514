/*
 * Keeps editor commands on an undo stack and a redo stack, and shows or hides the undo and redo
 * buttons to match. Commands run through ExecuteCmd, and Undo and Redo move the top command from
 * one stack to the other after calling it.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class CommandManager
    {
        private readonly Stack<M3Command> _redoStack = new Stack<M3Command>();

        private readonly Stack<M3Command> _undoStack = new Stack<M3Command>();

        public void ExecuteCmd(M3Command command)
        {
            // A new command starts a new branch of history, so any undone commands can no longer
            // be redone.
            _redoStack.Clear();
            command.Execute();
            _undoStack.Push(command);
            UpdateUI();
        }

        public void Undo()
        {
            if (_undoStack.Count <= 0)
                return;

            // The command is undone before it moves to the redo stack. If its Undo throws, it
            // stays on the undo stack.
            _undoStack.Peek().Undo();
            _redoStack.Push(_undoStack.Peek());
            _undoStack.Pop();
            UpdateUI();
        }

        public void Redo()
        {
            if (_redoStack.Count <= 0)
                return;

            _redoStack.Peek().Redo();
            _undoStack.Push(_redoStack.Peek());
            _redoStack.Pop();
            UpdateUI();
        }

        public void UpdateUI()
        {
            // Each button is active only while its stack is not empty.
            Singleton<M3UIController>.Instance.undo.GameObject.gameObject.SetActive(_undoStack.Count > 0);
            Singleton<M3UIController>.Instance.redo.GameObject.gameObject.SetActive(_redoStack.Count > 0);
        }

        public void Clear()
        {
            // Counts the commands first, so the buttons are refreshed only when clearing actually
            // removed something.
            var nonZero = _undoStack.Count + _redoStack.Count;
            _undoStack.Clear();
            _redoStack.Clear();

            if (nonZero > 0)
                UpdateUI();
        }
    }
}
