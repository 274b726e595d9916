/*
 * Finds a Windows device interface through SetupAPI, binds the opened handle to one client named
 * by a GUID using HECI IOCTLs, and exchanges raw byte messages with that client by overlapped I/O.
 * Connect first calls Open to get the device handle, then asks the driver for its version and to
 * connect the client. Write and Read do nothing until Connect has succeeded, and Disconnect closes
 * the shared handle. The handle and the connected flag are the state that every method shares.
 * Each I/O call allocates and frees its own event, OVERLAPPED block and buffer. Read also joins
 * multi-part replies by sending a follow-up request through Write.
 */
using ISHDiagnosticTool.Transport.SMHI;
using ISHDiagnosticTool.Transport.SMHI.Enums;
using ISHDiagnosticTool.Transport.SMHI.Model;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace ISHDiagnosticTool.Transport
{
    public class HeciTransportBase
    {
        /// <summary>
        /// Interface class GUID that Open enumerates. It is passed by ref to the SetupAPI calls,
        /// which a readonly field could not be.
        /// </summary>
        private Guid deviceGuid;

        public Guid DeviceGuid
        {
            get { return deviceGuid; }
        }
        /// <summary>
        /// Sent as the input buffer of both IOCTLs in Connect.
        /// </summary>
        private Guid clientGuid;

        public Guid ClientGuid
        {
            get { return clientGuid; }
        }
        /// <summary>
        /// Becomes true only after both IOCTLs in Connect succeed, and Write and Read refuse to run
        /// while it is false.
        /// </summary>
        private Boolean isConnect = false;

        public Boolean IsConnect
        {
            get { return isConnect; }
            private set { isConnect = value; }
        }
        /// <summary>
        /// INVALID_HANDLE_VALUE means no handle is open. Connect and Disconnect put this value back
        /// after closing, so a later Connect opens the device again from scratch.
        /// </summary>
        private IntPtr handle = NativeWin32.INVALID_HANDLE_VALUE;

        public HeciTransportBase(Guid device, Guid client)
        {
            this.deviceGuid = device;
            this.clientGuid = client;
        }

        /// <summary>
        /// Returns true at once when already connected, so repeated calls send nothing. When either
        /// IOCTL fails, the handle is closed and reset, which leaves the object as if Open had
        /// never run.
        /// </summary>
        public Boolean Connect()
        {
            IntPtr heciClientPtr = IntPtr.Zero;
            IntPtr heciVersionPtr = IntPtr.Zero;
            IntPtr clientGuidPtr = IntPtr.Zero;

            try
            {
                if (this.IsConnect) return true;
                else if (this.Open() == false) return this.IsConnect;

                // The output structures are marshaled into unmanaged memory only to give the
                // driver room to write. Their contents are never read back; only the returned size
                // is checked.
                NativeWin32.HECI_VERSION heciVersion = new NativeWin32.HECI_VERSION();
                uint heciVersionSize = (uint)Marshal.SizeOf(heciVersion);
                heciVersionPtr = Marshal.AllocHGlobal(Marshal.SizeOf(heciVersion));
                Marshal.StructureToPtr(heciVersion, heciVersionPtr, false);

                uint clientGuidSize = (uint)Marshal.SizeOf(this.clientGuid);
                clientGuidPtr = Marshal.AllocHGlobal(Marshal.SizeOf(this.clientGuid));
                Marshal.StructureToPtr(this.clientGuid, clientGuidPtr, false);

                NativeWin32.HECI_CLIENT heciClient = new NativeWin32.HECI_CLIENT();
                uint heciClientSize = (uint)Marshal.SizeOf(heciClient);
                heciClientPtr = Marshal.AllocHGlobal(Marshal.SizeOf(heciClient));
                Marshal.StructureToPtr(heciClient, heciClientPtr, false);

                uint retSize;
                // The version query counts as failed unless it succeeds and returns exactly the
                // size of HECI_VERSION.
                if (NativeWin32.DeviceIoControl(this.handle,
                        NativeWin32.IOCTL_HECI_GET_VERSION,
                        clientGuidPtr, clientGuidSize,
                        heciVersionPtr, heciVersionSize,
                        out retSize, IntPtr.Zero) == false || retSize != heciVersionSize)
                {
                    NativeWin32.CloseHandle(this.handle);
                    this.handle = NativeWin32.INVALID_HANDLE_VALUE;
                    return false;
                }

                // Uses the same client GUID buffer as input and, like the version query, must fill
                // HECI_CLIENT exactly.
                if (NativeWin32.DeviceIoControl(this.handle,
                        NativeWin32.IOCTL_HECI_CONNECT_CLIENT,
                        clientGuidPtr, clientGuidSize,
                        heciClientPtr, heciClientSize,
                        out retSize, IntPtr.Zero) == false || retSize != heciClientSize)
                {
                    NativeWin32.CloseHandle(this.handle);
                    this.handle = NativeWin32.INVALID_HANDLE_VALUE;
                    return false;
                }

                this.IsConnect = true;
                return true;
            }
            finally
            {
                // Runs on every exit, including the early returns before anything is allocated.
                // FreeHGlobal does nothing for IntPtr.Zero, so pointers that were never allocated
                // pass through safely.
                Marshal.FreeHGlobal(heciClientPtr);
                Marshal.FreeHGlobal(heciVersionPtr);
                Marshal.FreeHGlobal(clientGuidPtr);
            }
        }
        /// <summary>
        /// Does nothing unless connected with an open handle. State is cleared only when
        /// CloseHandle succeeds; if closing fails, the object still reports connected and keeps the
        /// handle.
        /// </summary>
        public void Disconnect()
        {
            if (this.IsConnect == false || handle == NativeWin32.INVALID_HANDLE_VALUE) return;
            
            if(NativeWin32.CloseHandle(this.handle) == true)
            {
                this.IsConnect = false;
                this.handle = NativeWin32.INVALID_HANDLE_VALUE;
            }
        }
        /// <summary>
        /// Walks every present device that exposes the interface class deviceGuid, by index from 0,
        /// and opens the first one whose path CreateFile accepts. Returns true at once if a handle
        /// is already open, and any exception gives false.
        /// </summary>
        private Boolean Open()
        {
            if (handle != NativeWin32.INVALID_HANDLE_VALUE) return true;

            try
            {
                Int32 Flags = NativeWin32.DIGCF_DEVICEINTERFACE | NativeWin32.DIGCF_PRESENT;
                IntPtr hDevInfo = NativeWin32.SetupDiGetClassDevsEx.Invoke(ref this.deviceGuid,
                                                 null,
                                                 IntPtr.Zero,
                                                 Flags,
                                                 IntPtr.Zero,
                                                 null,
                                                 IntPtr.Zero);

                NativeWin32.SP_DEVICE_INTERFACE_DATA interfaceData = new NativeWin32.SP_DEVICE_INTERFACE_DATA();
                interfaceData.cbSize = Marshal.SizeOf(interfaceData);
                interfaceData.InterfaceClassGuid = Guid.Empty;
                interfaceData.Flags = 0;
                interfaceData.Reserved = UIntPtr.Zero;

                Int32 i = 0;
                while (NativeWin32.SetupDiEnumDeviceInterfaces.Invoke(hDevInfo,
                                                  0,
                                                  ref this.deviceGuid,
                                                  i,
                                                  ref interfaceData))
                {
                    UInt32 reqSize;
                    // This call passes no buffer, only to learn the required size. It normally
                    // fails with ERROR_INSUFFICIENT_BUFFER, and that error is accepted as success
                    // here.
                    if (NativeWin32.SetupDiGetDeviceInterfaceDetailEmpty.Invoke(hDevInfo,
                                                           ref interfaceData,
                                                           IntPtr.Zero,
                                                           0,
                                                           out reqSize,
                                                           IntPtr.Zero)
                            || Marshal.GetLastWin32Error() == NativeWin32.ERROR_INSUFFICIENT_BUFFER)
                    {
                        // cbSize must hold the size of the fixed part of the structure, not the
                        // whole structure: 8 in a 64-bit process, otherwise 4 plus one character
                        // (6 with two-byte characters).
                        NativeWin32.SP_DEVICE_INTERFACE_DETAIL_DATA interfaceDetail = new NativeWin32.SP_DEVICE_INTERFACE_DETAIL_DATA
                        {
                            cbSize = IntPtr.Size == 8 ? 8 : 4 + Marshal.SystemDefaultCharSize
                        };

                        if (NativeWin32.SetupDiGetDeviceInterfaceDetail.Invoke(hDevInfo,
                                                               ref interfaceData,
                                                               ref interfaceDetail,
                                                               reqSize,
                                                               out reqSize,
                                                               IntPtr.Zero))
                        {
                            // FILE_FLAG_OVERLAPPED makes ReadFile and WriteFile on this handle
                            // asynchronous. For that reason Write and Read supply an OVERLAPPED
                            // block and wait on an event.
                            this.handle = NativeWin32.CreateFile
                                                      (
                                                        interfaceDetail.DevicePath,
                                                        FileAccess.Read | FileAccess.Write,
                                                        FileShare.Read | FileShare.Write,
                                                        IntPtr.Zero,
                                                        FileMode.Open,
                                                        NativeWin32.FILE_FLAG_OVERLAPPED,
                                                        IntPtr.Zero
                                                      );

                            // Stops at the first interface that opens; a failed open moves on to
                            // the next index.
                            if (this.handle != NativeWin32.INVALID_HANDLE_VALUE)
                                break;
                        }
                    }
                    ++i;
                }

                // The device info list is needed only for enumeration, so it is released whether
                // or not a handle was opened.
                NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
                if (this.handle == NativeWin32.INVALID_HANDLE_VALUE) return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Sends one request and blocks until the driver reports that the write has finished.
        /// Returns false when not connected or on any Win32 failure, and the byte count written is
        /// not compared with request.Length. request must not be null, since its Length is read
        /// without a check.
        /// </summary>
        public Boolean Write(Byte[] request)
        {
            if (this.isConnect == false || this.handle == NativeWin32.INVALID_HANDLE_VALUE) return false;

            IntPtr overlapPtr;
            IntPtr hEvent;
            UInt32 bytesWritten;
            UInt32 dwWait = 0;

            // Auto-reset event, created unsignaled, that marks completion of the overlapped write.
            hEvent = NativeWin32.CreateEvent(IntPtr.Zero, false, false, null);

            NativeOverlapped overlap = new NativeOverlapped();
            overlap.EventHandle = hEvent;
            overlap.OffsetHigh = 0;
            overlap.OffsetLow = 0;

            // The OVERLAPPED block and the request bytes live in unmanaged memory so that their
            // addresses stay fixed while the driver uses them after WriteFile returns.
            overlapPtr = Marshal.AllocHGlobal(Marshal.SizeOf(overlap));
            Marshal.StructureToPtr(overlap, overlapPtr, false);

            IntPtr requestPtr = Marshal.AllocHGlobal(request.Length);
            Marshal.Copy(request, 0, requestPtr, request.Length);

            Boolean bReturnStatus = NativeWin32.WriteFile(this.handle, requestPtr, request.Length, out bytesWritten, overlapPtr) != 0;
            // The error code is read right after WriteFile, before any other call can overwrite
            // it. ERROR_IO_PENDING means the write was queued, so it is not treated as a failure.
            int iLastError = Marshal.GetLastWin32Error();
            if ((bReturnStatus == false) && iLastError != NativeWin32.ERROR_IO_PENDING)
            {
                Marshal.FreeHGlobal(overlapPtr);
                Marshal.FreeHGlobal(requestPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return false;
            }

            // Waits with no time limit, whether the write completed at once or is still pending.
            dwWait = NativeWin32.WaitForSingleObject(hEvent, 0xffffffff); //INFINITE
            if (dwWait == NativeWin32.WAIT_TIMEOUT)
            { // Time out
                Marshal.FreeHGlobal(overlapPtr);
                Marshal.FreeHGlobal(requestPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return false;
            }

            // With the wait flag set, this returns the final status and byte count of the write.
            Boolean overlappedResult = NativeWin32.GetOverlappedResult(handle, overlapPtr, ref bytesWritten, true);
            if (overlappedResult == false)
            {
                Marshal.FreeHGlobal(overlapPtr);
                Marshal.FreeHGlobal(requestPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return false;
            }

            // Every exit path frees the same three things: the OVERLAPPED block, the request
            // buffer and the event.
            Marshal.FreeHGlobal(overlapPtr);
            Marshal.FreeHGlobal(requestPtr);
            if (hEvent != IntPtr.Zero)
            {
                NativeWin32.CloseHandle(hEvent);
            }
            return true;
        }
        /// <summary>
        /// Reads one reply of at most HECI_MAX_READ_BUFFER bytes, waiting up to 5 seconds, and
        /// returns exactly the bytes received. Returns null when not connected, on failure or on
        /// timeout.
        /// </summary>
        public byte[] Read()
        {
            if (this.isConnect == false || this.handle == NativeWin32.INVALID_HANDLE_VALUE) return null;
            
            uint bytesRead;
            uint dwWait = 0;
            byte[] buffer = new byte[SmhiConstant.HECI_MAX_READ_BUFFER];
            GCHandle bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned); // the driver fills it after ReadFile returns

            IntPtr overlapPtr;
            IntPtr hEvent;

            hEvent = NativeWin32.CreateEvent(IntPtr.Zero, false, false, null);

            NativeOverlapped overlap = new NativeOverlapped();
            overlap.EventHandle = hEvent;
            overlap.OffsetHigh = 0;
            overlap.OffsetLow = 0;

            overlapPtr = Marshal.AllocHGlobal(Marshal.SizeOf(overlap));
            Marshal.StructureToPtr(overlap, overlapPtr, false);

            // The driver writes straight into the pinned managed array, and the reply is later
            // copied out of that array.
            Boolean bReturnStatus = NativeWin32.ReadFile(this.handle, bufferHandle.AddrOfPinnedObject(), (uint)buffer.Length, out bytesRead, overlapPtr);
            int iLastError = Marshal.GetLastWin32Error();

            if ((bReturnStatus == false) && iLastError != NativeWin32.ERROR_IO_PENDING)
            {
                bufferHandle.Free();
                Marshal.FreeHGlobal(overlapPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return null;
            }

            // The wait is 5000 milliseconds, so a read that never completes ends in a timeout
            // instead of blocking forever as Write does.
            dwWait = NativeWin32.WaitForSingleObject(hEvent, 5000);
            if (dwWait == NativeWin32.WAIT_TIMEOUT)
            { // Time out: cancel the read and wait until the driver lets go of the buffer and the overlapped block
                NativeWin32.CancelIoEx(this.handle, overlapPtr);
                NativeWin32.GetOverlappedResult(handle, overlapPtr, ref bytesRead, true);
                bufferHandle.Free();
                Marshal.FreeHGlobal(overlapPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return null;
            }

            Boolean overlappedResult = NativeWin32.GetOverlappedResult(handle, overlapPtr, ref bytesRead, true);
            if (overlappedResult == false)
            {
                bufferHandle.Free();
                Marshal.FreeHGlobal(overlapPtr);
                if (hEvent != IntPtr.Zero)
                {
                    NativeWin32.CloseHandle(hEvent);
                }
                return null;
            }

            // The pin and the OVERLAPPED block can be released here because GetOverlappedResult
            // has already waited for the read to finish.
            bufferHandle.Free();
            Marshal.FreeHGlobal(overlapPtr);
            if (hEvent != IntPtr.Zero)
            {
                NativeWin32.CloseHandle(hEvent);
            }

            // Only the bytesRead prefix of the fixed-size buffer is kept, and the header is parsed
            // from that copy.
            byte[] retData = new byte[bytesRead];
            Array.Copy(buffer, 0, retData, 0, bytesRead);
            SmhiHeader smhiHeader = new SmhiHeader();
            smhiHeader.Deserialize(retData); 

            // The next part is requested with a header-only GetNext command. Because Read calls
            // itself, a chain of any length gets merged. If the write or the follow-up read fails,
            // the parts received so far are returned with no sign that anything is missing.
            if(smhiHeader.HasNext)
            {
                byte[] request = new SmhiHeader { Command = SmhiCommand.GetNext }.Serialize();
                
                if (Write(request))
                {
                    byte[] retDataNext = Read();
                    if (retDataNext != null)
                    {
                        byte[] temp = retData;
                        // The follow-up's own header is dropped and its body appended: a 100-byte
                        // first reply and a 60-byte follow-up give 160 bytes minus one header
                        // length. The first part's header, with HasNext still set, stays at the
                        // front.
                        retData = new byte[temp.Length+retDataNext.Length-SmhiConstant.SMHI_HEADER_LENGTH];
                        Array.Copy(temp, 0, retData, 0, temp.Length);
                        Array.Copy(retDataNext, SmhiConstant.SMHI_HEADER_LENGTH, retData, temp.Length, retDataNext.Length - SmhiConstant.SMHI_HEADER_LENGTH);
                    }
                }
            }

            return retData;
        }
    }
}
