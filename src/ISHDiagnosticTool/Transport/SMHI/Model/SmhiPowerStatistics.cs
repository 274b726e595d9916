/*
 * Decodes the power statistics section. Its length depends both on counts stored in its own first
 * bytes and on the root's IpapgEn flag. It reads four one-byte sizes, two 64-bit values and a
 * fixed counter, then lists of 12-byte SmhiPowerSingleCounter records sized by those bytes. A
 * block of 32-bit totals, a fixed number of clock speed counters and a trailing state block
 * follow. Every part continues from the offset the previous part left, so the read order is the
 * byte layout.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPowerStatistics : SmhiPackage
    {
        private UInt32 dstateMax;
        private UInt32 pfModulesMax;
        private UInt32 sramBanksMax;
        private UInt32 currentClockSpeed;
        private UInt64 elapsedTime;
        private UInt64 clockFrequency;
        private SmhiPowerSingleCounter lpsmOverheadCounter;
        private List<SmhiPowerSingleCounter> dstateCounters;
        private SmhiPowerSingleCounter pgCounter;
        private List<SmhiPowerSingleCounter> pageFaultCounters;
        private List<SmhiPowerSingleCounter> sramUsageCounters;
        private UInt32 sramBanksActivations;
        private UInt32 sramBanksDeactivations;
        private UInt32 totalActivatedBanks;
        private UInt32 totalDeactivatedBanks;
        private UInt32 statusRegister;
        private UInt32 totalUsedDramPages;
        private List<SmhiPowerSingleCounter> clkSpeedCounters;
        private UInt32 currentSramUsage;
        /// <summary>
        /// Decoded from a single byte, although its slot in the payload is four bytes wide.
        /// </summary>
        private PowerCounterName currentDstate;
        private UInt64 sramUsageTimerLast;
        private UInt64 dstateTimerLast;
        private UInt64 clkSpeedTscLast;
        public uint DstateMax
        {
            get { return dstateMax; }
            set { dstateMax = value; }
        }

        public uint PfModulesMax
        {
            get { return pfModulesMax; }
            set { pfModulesMax = value; }
        }

        public uint SramBanksMax
        {
            get { return sramBanksMax; }
            set { sramBanksMax = value; }
        }

        public uint CurrentClockSpeed
        {
            get { return currentClockSpeed; }
            set { currentClockSpeed = value; }
        }

        public ulong ElapsedTime
        {
            get { return elapsedTime; }
            set { elapsedTime = value; }
        }

        public ulong ClockFrequency
        {
            get { return clockFrequency; }
            set { clockFrequency = value; }
        }

        public SmhiPowerSingleCounter LpsmOverheadCounter
        {
            get { return lpsmOverheadCounter; }
            set { lpsmOverheadCounter = value; }
        }

        public List<SmhiPowerSingleCounter> DstateCounters
        {
            get { return dstateCounters; }
            set { dstateCounters = value; }
        }

        public SmhiPowerSingleCounter PgCounter
        {
            get { return pgCounter; }
            set { pgCounter = value; }
        }

        public List<SmhiPowerSingleCounter> PageFaultCounters
        {
            get { return pageFaultCounters; }
            set { pageFaultCounters = value; }
        }

        public List<SmhiPowerSingleCounter> SramUsageCounters
        {
            get { return sramUsageCounters; }
            set { sramUsageCounters = value; }
        }

        public uint SramBanksActivations
        {
            get { return sramBanksActivations; }
            set { sramBanksActivations = value; }
        }

        public uint SramBanksDeactivations
        {
            get { return sramBanksDeactivations; }
            set { sramBanksDeactivations = value; }
        }

        public uint TotalActivatedBanks
        {
            get { return totalActivatedBanks; }
            set { totalActivatedBanks = value; }
        }

        public uint TotalDeactivatedBanks
        {
            get { return totalDeactivatedBanks; }
            set { totalDeactivatedBanks = value; }
        }

        public uint StatusRegister
        {
            get { return statusRegister; }
            set { statusRegister = value; }
        }

        public uint TotalUsedDramPages
        {
            get { return totalUsedDramPages; }
            set { totalUsedDramPages = value; }
        }

        public List<SmhiPowerSingleCounter> ClkSpeedCounters
        {
            get { return clkSpeedCounters; }
            set { clkSpeedCounters = value; }
        }

        public uint CurrentSramUsage
        {
            get { return currentSramUsage; }
            set { currentSramUsage = value; }
        }

        public PowerCounterName CurrentDstate
        {
            get { return currentDstate; }
            set { currentDstate = value; }
        }

        public ulong SramUsageTimerLast
        {
            get { return sramUsageTimerLast; }
            set { sramUsageTimerLast = value; }
        }

        public ulong DstateTimerLast
        {
            get { return dstateTimerLast; }
            set { dstateTimerLast = value; }
        }

        public ulong ClkSpeedTscLast
        {
            get { return clkSpeedTscLast; }
            set { clkSpeedTscLast = value; }
        }

        public SmhiPowerStatistics(SmhiPackage package) : base(package)
        {
        }

        /// <summary>
        /// All lists and single counters are recreated on each call, so nothing from an earlier
        /// decode survives into this one.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            lpsmOverheadCounter = new SmhiPowerSingleCounter(this);
            dstateCounters = new List<SmhiPowerSingleCounter>();
            pgCounter = new SmhiPowerSingleCounter(this);
            pageFaultCounters =new List<SmhiPowerSingleCounter>();
            sramUsageCounters =new List<SmhiPowerSingleCounter>();
            clkSpeedCounters =new List<SmhiPowerSingleCounter>();
            // The first four fields are single bytes widened to UInt32, so each list count below
            // is at most 255. The 64-bit values start right after them: from offset 0, ElapsedTime
            // is at 4–11 and ClockFrequency at 12–19.
            dstateMax = Convert.ToUInt32(context[offset]);
            pfModulesMax = Convert.ToUInt32(context[offset+=1]);
            sramBanksMax = Convert.ToUInt32(context[offset+=1]);
            currentClockSpeed =Convert.ToUInt32(context[offset+=1]);

            elapsedTime =BitConverter.ToUInt64(context,offset+=1);
            clockFrequency = BitConverter.ToUInt64(context, offset += 8);
            // Leaves offset 20 bytes past entry, at the LPSM overhead counter.
            offset += 8;
            lpsmOverheadCounter.Deserialize(context,ref offset);

            // Reads one 12-byte counter per D-state, counted by the payload's own DstateMax byte.
            // Example: a value of 3 consumes 36 bytes, and 0 consumes none.
            for (int i = 0;i < dstateMax;i++)
            {
               var tmp=new SmhiPowerSingleCounter(this);
                tmp.Deserialize(context,ref offset);
                dstateCounters.Add(tmp);
            }

            // The PG counter is present only when the root has IpapgEn set. Otherwise no bytes are
            // consumed, and PgCounter keeps the zero values of its fresh instance. Root must be
            // non-null here.
            if (Root.Flags.HasFlag(SmhiStatisticsFlag.IpapgEn))
            {
                pgCounter.Deserialize(context, ref offset);
            }

            // Page-fault counters, then SRAM usage counters, follow the same pattern, sized by
            // PfModulesMax and SramBanksMax.
            for (int i = 0; i < pfModulesMax; i++)
            {
                var tmp = new SmhiPowerSingleCounter(this);
                tmp.Deserialize(context, ref offset);
                pageFaultCounters.Add(tmp);
            }
            for (int i = 0; i < sramBanksMax; i++)
            {
                var tmp = new SmhiPowerSingleCounter(this);
                tmp.Deserialize(context, ref offset);
                sramUsageCounters.Add(tmp);
            }

            // Reads six 32-bit totals (24 bytes) at 0, 4, 8, 12, 16 and 20 relative to this point;
            // the step after them moves past the sixth.
            sramBanksActivations = BitConverter.ToUInt32(context,offset);
            sramBanksDeactivations = BitConverter.ToUInt32(context,offset+=4);
            totalActivatedBanks =BitConverter.ToUInt32(context, offset += 4);
            totalDeactivatedBanks =BitConverter.ToUInt32(context, offset += 4);
            statusRegister = BitConverter.ToUInt32(context, offset += 4);
            totalUsedDramPages = BitConverter.ToUInt32(context, offset += 4);
            offset += 4;

            // This list's length is a fixed constant rather than a payload value, so the payload
            // must hold exactly that many counters here for later fields to line up.
            for(int i =0; i< SmhiConstant.SMHI_BODY_STATISTICS_CLOCK_SPEED_COUNTER_COUNT;i++)
            {
                var tmp = new SmhiPowerSingleCounter(this);
                tmp.Deserialize(context, ref offset);
                clkSpeedCounters.Add(tmp);
            }

            // The trailing block is 32 bytes. From offset o, CurrentSramUsage is at o to o+3,
            // CurrentDstate is the single byte at o+4, and the three 64-bit timers are at o+8,
            // o+16 and o+24; offset ends at o+32. Only one byte of CurrentDstate's four-byte slot
            // is read, and it is cast to the enum without a range check.
            currentSramUsage = BitConverter.ToUInt32(context,offset);
            currentDstate =(PowerCounterName) context[offset+=4];
            sramUsageTimerLast = BitConverter.ToUInt64(context, offset += 4);
            dstateTimerLast = BitConverter.ToUInt64(context, offset += 8);
            clkSpeedTscLast = BitConverter.ToUInt64(context, offset += 8);
            // Leaves offset just past the last timer, where the next sibling section begins.
            offset += 8;
        }

    }
}
