/*
 * Wraps an untyped ArrayList and exposes most of its operations as virtual methods, so a derived
 * list can override behaviour while the storage stays private. Nearly every member forwards
 * straight to the inner list and inherits its rules; for example, BinarySearch needs a list sorted
 * with the same comparer. The indexer adds its own bounds rules. GetRange and Clone(object) build
 * a new wrapper around an ArrayList handed to them instead of copying elements.
 */
using System;
using System.Collections;

namespace Jallavik.ASM.AssetConfig
{
    public class BaseDataList
    {
        #region - Instance Variables -

        /// <summary>
        /// Never null: both constructors create it, and every member uses it without a check.
        /// </summary>
        private ArrayList dataList;

        #endregion

        #region - Constructors -

        public BaseDataList() 
        {
            this.dataList = new ArrayList();
        }

        /// <summary>
        /// Elements are copied one by one in array order. The array itself must not be null,
        /// because its Length is read.
        /// </summary>
        public BaseDataList(object[] data)
        {
            this.dataList = new ArrayList();
            for (int i = 0; i < data.Length; i++)
            {
                this.dataList.Add(data[i]);
            }
        }

        #endregion

        #region - Properties -

        public int Capacity
        {
            // Setting a capacity below Count makes ArrayList throw ArgumentOutOfRangeException.
            get { return this.dataList.Capacity; }
            set { this.dataList.Capacity = value; }
        }

        public int Count
        {
            get { return (this.dataList.Count); }
        }

        public object this[int idx]
        {
            get
            {
                // Valid indexes run from 0 to Count - 1. Anything else, negative or past the end,
                // throws InvalidOperationException rather than ArgumentOutOfRangeException.
                if (idx > -1 && idx < this.dataList.Count)
                {
                    return (this.dataList[idx]);
                }
                else
                {
                    throw new InvalidOperationException("[BaseDataList.set_Item] Index out of range");
                }
            }
            set
            {
                if (idx > -1 && idx < this.dataList.Count)
                {
                    this.dataList[idx] = value;
                    return;
                }
                // Writing at exactly Count appends. With Count 3, this[3] = x adds x and Count
                // becomes 4, while this[4] = x throws.
                if (idx == this.dataList.Count)
                {
                    this.dataList.Add(value);
                    return;
                }
                throw new InvalidOperationException("[BaseDataList.get_Item] Index out of range");
            }
        }

        private ArrayList DataList
        {
            get { return this.dataList; }
            set { this.dataList = value; }
        }

        #endregion

        #region - Methods -

        public virtual int Add(object value)
        {
            // Returns the index where the value was placed, which equals Count before the call.
            return this.dataList.Add(value);
        }

        public virtual void AddRange(ICollection c)
        {
            this.dataList.AddRange(c);
        }

        public virtual int BinarySearch(object o)
        {
            return this.dataList.BinarySearch(o);
        }

        public virtual int BinarySearch(object o, IComparer c)
        {
            return this.dataList.BinarySearch(o, c);
        }

        public virtual void Clear()
        {
            this.dataList.Clear();
        }

        public virtual object Clone()
        {
            return (new BaseDataList() { dataList = (ArrayList)this.dataList.Clone() });
        }

        public virtual object Clone(object list)
        {
            // The argument must be an ArrayList, or the cast throws InvalidCastException. The new
            // wrapper uses that list object itself as its storage.
            BaseDataList instance = new BaseDataList();
            instance.dataList = (ArrayList)list;
            return instance;
        }

        public virtual bool Contains(object item)
        {
            return this.dataList.Contains(item);
        }

        public virtual void CopyTo(Array array)
        {
            this.dataList.CopyTo(array);
        }

        public virtual void CopyTo(Array array, int index)
        {
            this.dataList.CopyTo(array, index);
        }

        public virtual void CopyTo(int listIndex, Array array, int arrayIndex, int elemCount)
        {
            this.dataList.CopyTo(listIndex, array, arrayIndex, elemCount);
        }

        public override bool Equals(object obj)
        {
            return (obj is BaseDataList) && this.dataList.Equals(((BaseDataList)obj).dataList);
        }

        public override int GetHashCode()
        {
            return this.dataList.GetHashCode();
        }

        public virtual IEnumerator GetEnumerator()
        {
            return this.dataList.GetEnumerator();
        }

        public virtual IEnumerator GetEnumerator(int index, int count)
        {
            return this.dataList.GetEnumerator(index, count);
        }

        public virtual BaseDataList GetRange(int index, int count)
        {
            // ArrayList.GetRange returns a view over this list's storage, so the returned wrapper
            // sees element changes made here. It must not be used after this list's size changes.
            return (BaseDataList)this.Clone(dataList.GetRange(index, count));
        }

        /// <summary>
        /// Checks if the type of the arraylist is also the type
        /// </summary>
        /// <returns></returns>
        public Type GetType()
        {
            return dataList.GetType();
        }

        public virtual int IndexOf(object obj)
        {
            return this.dataList.IndexOf(obj);
        }

        public virtual int IndexOf(object obj, int startIndex)
        {
            return this.dataList.IndexOf(obj, startIndex);
        }

        public virtual int IndexOf(object obj, int startIndex, int elemCount)
        {
            return this.dataList.IndexOf(obj, startIndex, elemCount);
        }

        public virtual void Insert(int index, object value)
        {
            // The index may equal Count, which inserts at the end. ArrayList throws for any index
            // beyond that or below zero.
            this.dataList.Insert(index, value);
        }

        public virtual void InsertRange(int index, ICollection c)
        {
            this.dataList.InsertRange(index, c);
        }

        public virtual int LastIndexOf(object obj)
        {
            return this.dataList.LastIndexOf(obj);
        }

        public virtual int LastIndexOf(object obj, int startIndex)
        {
            return this.dataList.LastIndexOf(obj, startIndex);
        }

        public virtual int LastIndexOf(object obj, int startIndex, int count)
        {
            return this.dataList.LastIndexOf(obj, startIndex, count);
        }

        public virtual void Remove(object obj)
        {
            this.dataList.Remove(obj);
        }

        public virtual void RemoveAt(int index)
        {
            this.dataList.RemoveAt(index);
        }

        public virtual void RemoveRange(int index, int count)
        {
            this.dataList.RemoveRange(index, count);
        }

        public virtual void Reverse()
        {
            this.dataList.Reverse();
        }

        public virtual void Reverse(int startIndex, int count)
        {
            this.dataList.Reverse(startIndex, count);
        }

        public virtual void SetRange(int startIndex, ICollection c)
        {
            this.dataList.SetRange(startIndex, c);
        }

        public virtual void Sort()
        {
            // Without a comparer, every element must implement IComparable. Elements of types that
            // cannot compare with each other make the sort throw.
            this.dataList.Sort();
        }

        public virtual void Sort(IComparer c)
        {
            this.dataList.Sort(c);
        }

        public virtual void Sort(int startIndex, int count, IComparer c)
        {
            this.dataList.Sort(startIndex, count, c);
        }

        public virtual object[] ToArray()
        {
            return this.dataList.ToArray();
        }

        public virtual object[] ToArray(Type t)
        {
            // The cast works when t is a reference type. For a value type such as int,
            // ArrayList.ToArray yields an int[], which cannot be cast to object[].
            return (object[])this.dataList.ToArray(t);
        }

        public virtual void TrimToSize()
        {
            this.dataList.TrimToSize();
        }

        #endregion
    }
}
