/*
 * Keeps a navigation history of agenda positions, each a module id, tree item id and action, on
 * two stacks. The bottom of the undo stack is the position now shown. Undo moves the top entry to
 * the redo stack and returns the entry it uncovers, and Redo moves the entry back and returns it.
 * Both raise OnUndoRedo after the move, and adding a new position clears the redo stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaretix.InShop.Designer.Modules
{
  internal class HistoryItem
  {
    public Guid ModuleId;
    public int TreeItemId;
    public string Action;

    public override bool Equals(object obj)
    {
      if (obj is HistoryItem)
      {
        HistoryItem comp = obj as HistoryItem;
        // Value equality over all three fields, so Add can skip the position already on top.
        return ModuleId.Equals(comp.ModuleId) && TreeItemId == comp.TreeItemId && Action == comp.Action;
      }
      else
        return false;
    }
  }

  internal class AgendHistory
  {
    private Stack<HistoryItem> undoStack = null;
    private Stack<HistoryItem> redoStack = null;
    public event EventHandler OnUndoRedo;

    public AgendHistory()
    {
      undoStack = new Stack<HistoryItem>();
      redoStack = new Stack<HistoryItem>();
    }

    public bool CanUndo
    {
      get
      {
        // At least two entries are needed, because the top entry is the current position and undo
        // must leave one underneath to return to.
        return (undoStack.Count > 1);
      }
    }

    public bool CanRedo
    {
      get
      {
        return (redoStack.Count > 0);
      }
    }

    public HistoryItem Current
    {
      get
      {
        if (CanUndo)
          return undoStack.Peek();
        else
          return null;
      }
    }

    public HistoryItem Undo()
    {
      if (CanUndo)
      {
        HistoryItem item = undoStack.Pop();
        redoStack.Push(item);
        // CanUndo ensured two entries, so one is still here to Peek: the position to go back to.
        item = undoStack.Peek();
        RaiseUndoRedo();
        return item;
      }
      return null;
    }

    public HistoryItem PrevItem
    {
      get
      {
        if (CanUndo)
        {
          // ToArray lists the stack top first, so index 1 is the entry Undo would return.
          HistoryItem[] arr = undoStack.ToArray();
          if (arr.Length > 1)
            return arr[1];
        }
        return null;
      }
    }

    public HistoryItem NextItem
    {
      get
      {
        if (CanRedo)
        {
          HistoryItem item = redoStack.Peek();
          return item;
        }
        return null;
      }
    }


    public HistoryItem Redo()
    {
      if (CanRedo)
      {
        HistoryItem item = redoStack.Pop();
        undoStack.Push(item);
        RaiseUndoRedo();
        return item;
      }
      return null;
    }

    private void Add(HistoryItem item)
    {
      undoStack.Push(item);
      // A new position makes the redo entries unreachable, so they are dropped.
      redoStack.Clear();
    }

    public void Clear()
    {
      undoStack.Clear();
      redoStack.Clear();
    }

    private void RaiseUndoRedo()
    {
      if (OnUndoRedo != null)
        OnUndoRedo(this, EventArgs.Empty);
    }

    internal bool Add(Guid moduleid, int treeItemId, string action)
    {
      HistoryItem newitem = new HistoryItem();
      newitem.ModuleId = moduleid;
      newitem.TreeItemId = treeItemId;

      if (action != null)
        newitem.Action = action;
      else
       newitem.Action = string.Empty;

      // Current is null while fewer than two entries exist, so the first two adds are always
      // recorded. After that, an item equal to the top is ignored and false is returned.
      if ((Current == null) || !Current.Equals(newitem))
      {
        Add(newitem);
        return true;
      }
      return false;
    }

  }
}
