/*
 * Defines a mutable tree node that keeps Parent and Depth consistent with its child lists.
 * SetParent and AddChildren first detach the node from its old parent, then append it to the new
 * parent's list, and then call calcDeeps to recompute the depths of the whole subtree below it.
 * Equals and GetHashCode depend only on Name and Depth. The removal methods match children with
 * ==, which compares references here, and remove only the first match.
 */
using System;
using System.Collections.Generic;

public class TreeNode
{
	public TreeNode Parent;

	public List<TreeNode> Children;

	public int Depth;
	public String Name = String.Empty;

	/// <summary>
	/// Children stays null with this constructor, so adding, removing or reparenting onto this node
	/// throws until Children is assigned.
	/// </summary>
	public TreeNode()
	{ }
	public TreeNode(String name, int deep = 0)
	{
		this.Name = name;

		Parent = null;
		Children = new List<TreeNode>();
		this.Depth = deep;
	}
	/// <summary>
	/// The hash uses Name and Depth, as Equals does, so it changes whenever the node's
	/// Depth changes.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = Depth;
			hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
			return hashCode;
		}
	}
	public TreeNode(string name, List<TreeNode> childs, int deep = 0)
	{
		Name = name;
		Parent = null;
		Children = childs;
		if (Children == null)
		{
			Children = new List<TreeNode>();
		}
		this.Depth = deep;
		// Adopts the supplied children: with deep 2, each child gets Parent = this and Depth 3,
		// and grandchildren get Depth 4.
		calcDeeps(this);
	}

	public void RemoveChildren(IEnumerable<TreeNode> childrens)
	{
		foreach (var child in childrens)
		{
			for (int i = 0; i < Children.Count; i++)
			{
				// Compares references, so a different node that only matches by Name and Depth is
				// left in the list.
				if (child == Children[i])
				{
					Children.RemoveAt(i);
					break;
				}
			}
		}
	}

	public void AddChild(TreeNode child)
	{
		AddChildren(new[] { child });
	}
	public void AddChildNode(TreeNode child)
	{
		AddChildren(new[] { child });
	}

	public void RemoveChildRange(IEnumerable<TreeNode> childrens)
	{
		foreach (var child in childrens)
		{
			for (int i = 0; i < Children.Count; i++)
			{
				if (child == Children[i])
				{
					Children.RemoveAt(i);
					break;
				}
			}
		}
	}

	public void DetachChildren()
	{
		// The old children keep their Parent and Depth values, since only the list is replaced.
		Children = new List<TreeNode>();
	}

	public void SetParent(TreeNode parentNodeP)
	{
		if (Parent != null)
		{
			// Detaching first keeps the node from sitting in two child lists at once.
			Parent.DetachChild(this);
		}
		Parent = parentNodeP;
		Depth = parentNodeP.Depth + 1;
		parentNodeP.Children.Add(this);
		// Moving a node changes the Depth, and therefore the hash, of every node in its subtree.
		calcDeeps(this);
	}

	public override bool Equals(object obj)
	{ var temp = obj as TreeNode;
		if (temp == null)
		{ return false;
		}

		return temp.Name.Equals(this.Name) && temp.Depth.Equals(this.Depth);
	}

	/// <summary>
	/// Recurses once per level, so very deep trees use a deep call stack.
	/// </summary>
	private void calcDeeps(TreeNode baseBone)
	{
		for (int i = 0; i < baseBone.Children.Count; i++)
		{
			var temp = baseBone.Children[i];
			temp.Parent = baseBone;
			temp.Depth = baseBone.Depth + 1;
			calcDeeps(temp);
		}
	}

	public void SetParentNode(TreeNode parentNodeP)
	{
		if (Parent != null)
		{
			Parent.DetachChild(this);
		}

		Parent = parentNodeP;
		Depth = parentNodeP.Depth + 1;

		parentNodeP.Children.Add(this);
		calcDeeps(this);
	}

	public virtual int ComputeHash()
	{
		unchecked
		{
			int hashCode = (Parent != null ? Parent.GetHashCode() : 0);
			// The list's hash is based on its reference, so adding or removing children leaves
			// this term unchanged.
			hashCode = (hashCode * 397) ^ (Children != null ? Children.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ Depth;
			hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
			return hashCode;
		}
	}

	public void AdoptChildren(IEnumerable<TreeNode> childrens)
	{
		foreach (var child in childrens)
		{
			child.SetParent(this);
		}
	}

	public void RemoveChild(TreeNode child)
	{
		RemoveChildRange(new[] { child });
	}

	public void AddChildren(IEnumerable<TreeNode> childrens)
	{
		foreach (var child in childrens)
		{
			child.SetParent(this);
		}
	}

	public void ReleaseChildren()
	{
		Children = new List<TreeNode>();
	}

	public void DetachChild(TreeNode child)
	{
		RemoveChildRange(new[] { child });
	}

	public virtual bool MatchesNode(object obj)
	{ var temp = obj as TreeNode;
		if (temp == null)
		{ return false;
		}

		return temp.Name.Equals(this.Name) && temp.Depth.Equals(this.Depth);
	}
}
