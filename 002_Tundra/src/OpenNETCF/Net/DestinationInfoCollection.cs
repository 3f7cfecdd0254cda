/*
 * A list of DestinationInfo items built on CollectionBase. Every member passes through to the
 * inner List and casts on the way out. The nested Enumerator wraps the base enumerator so that
 * foreach yields DestinationInfo directly, and AddRange of a collection walks through that typed
 * enumerator.
 */
using System;
using System.Collections;

namespace OpenNETCF.Net
{
	public class DestinationInfoCollection : CollectionBase
	{
		public DestinationInfoCollection()
		{
		}

		public DestinationInfoCollection(DestinationInfo[] items)
		{
			this.AddRange(items);
		}

		public DestinationInfoCollection(DestinationInfoCollection items)
		{
			this.AddRange(items);
		}

		public virtual void AddRange(DestinationInfo[] items)
		{
			// A null array makes foreach throw, so nothing is added.
			foreach(DestinationInfo item in items)
			{ 
				this.List.Add(item);
			}
		}

		public virtual void AddRange(DestinationInfoCollection items)
		{
			foreach (DestinationInfo item in items)
			{
				this.List.Add(item);
			}
		}

		public virtual void Add(DestinationInfo value)
		{
			this.List.Add(value);
		}

		public virtual bool Contains(DestinationInfo value)
		{
			return this.List.Contains(value);
		}

		public virtual int IndexOf(DestinationInfo value)
		{
			return this.List.IndexOf(value);
		}

		public virtual void Insert(int index, DestinationInfo value)
		{
			this.List.Insert(index, value);
		}

		public virtual DestinationInfo this[int index]
		{
			get { return (DestinationInfo)this.List[index]; }
			set { this.List[index] = value; }
		} 

		public virtual void Remove(DestinationInfo value)
		{
			this.List.Remove(value);
		}

		public new virtual Enumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		public class Enumerator : IEnumerator
		{
			private IEnumerator wrapped;

			public Enumerator(DestinationInfoCollection collection)
			{
				// The cast selects the base GetEnumerator, because calling the new one would build
				// another Enumerator endlessly.
				this.wrapped = ((CollectionBase)collection).GetEnumerator();
			}

			public DestinationInfo Current
			{
				// The cast throws if the list holds something other than a DestinationInfo.
				get { return (DestinationInfo)(this.wrapped.Current); }
			}

			object IEnumerator.Current
			{
				get { return this.wrapped.Current; }
			}

			public bool MoveNext()
			{
				return this.wrapped.MoveNext();
			}

			public void Reset()
			{
				this.wrapped.Reset();
			}
		}
	}
}
