// Stands in for Mono.Android's Java.* bindings (Java.Lang, Java.IO, Java.Util, Java.Nio) and the Android.Runtime
// plumbing that Belnenor.Android names. No Java VM: objects are plain .NET objects, handles are kept as given.
using System;
using System.Collections;
using System.Linq;
using System.Threading;

namespace Android.Runtime
{
    public enum JniHandleOwnership { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public interface IJavaObject : IDisposable
    {
    }
}

namespace Java.Lang
{
    using Android.Runtime;

    public interface IJavaObject : Android.Runtime.IJavaObject { }

    public class Object : Java.Lang.IJavaObject
    {
        public Object() { }
        /// <summary>
        /// Ownership is ignored: no JNI reference is made, kept or deleted.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; private set; }
        public bool IsDisposed { get; private set; }
        public void Dispose() { if (IsDisposed) return; IsDisposed = true; Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator int(Object value) => ((Number)value).IntValue();
    }

    public interface ICharSequence : Java.Lang.IJavaObject { }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;
        public String(string value) { this.value = value ?? string.Empty; }
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public interface IRunnable : Java.Lang.IJavaObject { void Run(); }

    public abstract class Number : Object
    {
        public abstract int IntValue();
    }

    public sealed class Integer : Number
    {
        private readonly int value;
        public Integer(int value) { this.value = value; }
        public override int IntValue() => value;
        public override string ToString() => value.ToString();
        public override bool Equals(object obj) => obj is Integer i && i.value == value;
        public override int GetHashCode() => value;
    }

    public sealed class Float : Number
    {
        private readonly float value;
        public Float(float value) { this.value = value; }
        public override int IntValue() => (int)value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Long : Object
    {
        public static int Signum(long value) => System.Math.Sign(value);
    }

    public sealed class Math : Object
    {
        public static float Max(float a, float b) => System.Math.Max(a, b);
    }

    public sealed class Class : Object
    {
        private Class(Type type) { Type = type; }
        public Type Type { get; }
        public static Class FromType(Type type) => new Class(type);
        /// <summary>
        /// Gives the .NET type's full name, where Java's Class.toString gives "class " or
        /// "interface " and the Java name.
        /// </summary>
        public override string ToString() => Type.FullName;
    }

    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        private readonly string path;
        public File(string path) { this.path = path; }
        public File(File parent, string child) { path = System.IO.Path.Combine(parent.path, child); }
        /// <summary>
        /// Path.GetFullPath also resolves "." and ".." segments, which Java's getAbsolutePath
        /// leaves in place (only getCanonicalPath resolves them).
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public string Name => System.IO.Path.GetFileName(path);
        public override string ToString() => path;
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer);
        public virtual void Close() { }
    }

    public class FileOutputStream : OutputStream
    {
        private System.IO.FileStream stream;
        public FileOutputStream(File file)
        {
            try { stream = System.IO.File.Create(file.AbsolutePath); }
            catch (System.IO.IOException e) { throw new FileNotFoundException(e.Message); }
            catch (UnauthorizedAccessException e) { throw new FileNotFoundException(e.Message); }
        }
        public override void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public override void Close() { stream?.Dispose(); stream = null; }
        protected override void Dispose(bool disposing) { Close(); }
    }
}

namespace Java.Util
{
    public interface IComparator : Java.Lang.IJavaObject
    {
        int Compare(Java.Lang.Object o1, Java.Lang.Object o2);
    }

    public class Collections : Java.Lang.Object
    {
        public static Java.Lang.Object Min(ICollection collection, IComparator comparator)
        {
            var items = collection.Cast<Java.Lang.Object>().ToList();
            // Throws InvalidOperationException on an empty collection, where Java throws
            // NoSuchElementException (Java.Util.NoSuchElementException in Mono.Android).
            if (items.Count == 0) throw new InvalidOperationException("NoSuchElementException: empty collection");
            var min = items[0];
            foreach (var item in items.Skip(1))
                if (comparator.Compare(item, min) < 0) min = item;
            return min;
        }
    }
}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        private readonly long ticksPerUnit;
        private TimeUnit(long ticksPerUnit) { this.ticksPerUnit = ticksPerUnit; }
        public static TimeUnit Milliseconds { get; } = new TimeUnit(TimeSpan.TicksPerMillisecond);
        public TimeSpan ToTimeSpan(long duration) => TimeSpan.FromTicks(duration * ticksPerUnit);
    }

    public class Semaphore : Java.Lang.Object
    {
        private readonly SemaphoreSlim semaphore;
        public Semaphore(int permits) { semaphore = new SemaphoreSlim(permits); }
        public void Acquire() => semaphore.Wait();
        public void Release() => semaphore.Release();
        /// <summary>
        /// Uses SemaphoreSlim.Wait(TimeSpan), so -1 ms waits forever and lower negatives throw
        /// ArgumentOutOfRangeException, whereas Java's tryAcquire does not wait for any timeout of
        /// zero or less.
        /// </summary>
        public bool TryAcquire(long timeout, TimeUnit unit) => semaphore.Wait(unit.ToTimeSpan(timeout));
    }
}

namespace Java.Nio
{
    public class ByteBuffer : Java.Lang.Object
    {
        private readonly byte[] data;
        private int position;
        public ByteBuffer(byte[] data) { this.data = data; }
        public static ByteBuffer Wrap(byte[] data) => new ByteBuffer(data);
        public int Capacity() => data.Length;
        public ByteBuffer Get(byte[] dst)
        {
            // With fewer than dst.Length bytes left, Array.Copy throws ArgumentException, where
            // Java throws BufferUnderflowException; in both, position moves only on success.
            Array.Copy(data, position, dst, 0, dst.Length);
            position += dst.Length;
            return this;
        }
    }
}
