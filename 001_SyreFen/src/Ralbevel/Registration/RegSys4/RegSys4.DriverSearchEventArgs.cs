/*
 * Event-argument classes nested in RegSys4 carry the data of a driver search: the device count at
 * start, the position during progress, each found device's info, errors, and the final result
 * code. Each class copies its constructor arguments into private fields and exposes them through
 * properties. These values are fixed once built, except the progress Cancel flag and the error
 * text, which handlers may change on the instance they receive. A small generic wrapper holds a
 * single value and converts implicitly back to it.
 */
using System;

namespace Ralbevel.Registration.RegSys4
{
    public sealed partial class RegSys4
    {
        /// <summary>
        /// Start arguments for RegSys4 Driver Search Start event
        /// </summary>
        public class DriverSearchStartEventArgs : EventArgs
        {
            private long numDevices;

            /// <summary>
            /// The count is stored as given, with no check, so zero or negative values pass through
            /// unchanged.
            /// </summary>
            public DriverSearchStartEventArgs(long lDeviceCount) : base()
            {
                numDevices = lDeviceCount;
            }

            public long DeviceCount
            {
                get { return numDevices; }
            }

        }

        /// <summary>
        /// Data wrapper for cancel event
        /// </summary>
        public class ValueWrapper<T>
        {

            /// <summary>
            /// Leaves Value at default(T), for example false for bool, until it is assigned.
            /// </summary>
            public ValueWrapper()
            {
            }

            public ValueWrapper(T value)
            {
                this.Value = value;
            }

            public T Value
            {
                get;
                set;
            }

            /// <summary>
            /// Lets a wrapper be used where a T is expected. A null wrapper yields default(T)
            /// instead of throwing, so a null ValueWrapper&lt;bool&gt; reads as false.
            /// </summary>
            public static implicit operator T(ValueWrapper<T> wrapper)
            {
                if (wrapper == null)
                {
                    return default(T);
                }
                else
                {
                    return wrapper.Value;
                }
            }

        }

        /// <summary>
        /// Progress arguemnts for the RegSys4 Driver Search Progress event
        /// </summary>
        public class DriverSearchProgressEventArgs : EventArgs
        {
            private long curPos;
            private long endPos;
            private ValueWrapper<bool> cbCancel;
            private bool bc;

            /// <summary>
            /// bCancel is read once and its value is copied into bc. After that, the caller's
            /// variable and this object's flag are separate.
            /// </summary>
            public DriverSearchProgressEventArgs(long lCurrentPosition, long lEndPosition, ref bool bCancel) : base()
            {
                curPos = lCurrentPosition;
                endPos = lEndPosition;
                cbCancel = new ValueWrapper<bool>(false);

                this.bc = bCancel;
            }

            /// <summary>
            /// Current position while device scanning
            /// </summary>
            public long CurrentPosition
            {
                get { return curPos; }
            }

            /// <summary>
            /// Size of the device list on the current system
            /// </summary>
            public long EndPosition
            {
                get { return endPos; }
            }

            /// <summary>
            /// Starts at the bCancel value given to the constructor. A handler sets it to ask for
            /// the search to stop, and the change lives only in this instance's bc field.
            /// </summary>
            public bool Cancel
            {
                get { return this.bc; }
                set { this.bc = value; }
            }
        }

        /// <summary>
        /// Stop Arguments for RegSys4 Driver Search Stopped event 
        /// </summary>
        public class DriverSearchStopEventArgs : EventArgs
        {
            private long rescode;

            /// <summary>
            /// The result code is kept as a raw long and is not interpreted here.
            /// </summary>
            public DriverSearchStopEventArgs(long resultcode) : base()
            {
                rescode = resultcode;
            }

            public long ResultCode
            {
                get { return rescode; }
            }
        }

        /// <summary>
        /// Device info arguments for RegSys4 Driver Search Stopped event 
        /// </summary>
        public class DriverSearchDeviceInfoEventArgs : EventArgs
        {
            private long index;
            private long numDevices;
            private string devInfo;

            /// <summary>
            /// Index and DeviceCount are stored without any range check, so nothing here guarantees
            /// that Index is below DeviceCount.
            /// </summary>
            public DriverSearchDeviceInfoEventArgs(long lDeviceIndex, long lDeviceCount, string bstrcDeviceInfo) : base()
            {
                index = lDeviceIndex;
                numDevices = lDeviceCount;
                devInfo = bstrcDeviceInfo;
            }

            public long Index
            {
                get { return index; }
            }

            public long DeviceCount
            {
                get { return numDevices; }
            }

            public string DeviceInfo
            {
                get { return devInfo; }
            }
        }

        /// <summary>
        /// Arguments for error callback
        /// </summary>
        public class DriverSearchErrorEventArgs : EventArgs
        {
            private long errcode;
            private string errtext;

            public DriverSearchErrorEventArgs(long errorcode, string errortext)
                : base()
            {
                errcode = errorcode;
                errtext = errortext;
            }

            public long ErrorCode
            {
                get { return errcode; }
            }

            public string ErrorText
            {
                get { return errtext; }
                // Unlike ErrorCode, the text is writable, so a handler can replace it on the
                // shared args instance.
                set { errtext = value; }
            }
        }
    }
}
