using System;

namespace AM.Data.WellKnown
{
    /// <summary>
    /// Ids of the event maps, plugins and plugin variables that the console refers to by name.
    /// The environment's definition files use the same ids.
    /// </summary>
    public static class WellKnown
    {
        public static class EventMaps
        {
            /// <summary>
            /// Collections that build golden images (hypervisor and imaging plugins apply).
            /// </summary>
            public static class GoldenImageEventMap
            {
                public static readonly Guid Id = new Guid("2dcd71be-e8c8-49ba-b72d-e2860ace470e");
            }

            /// <summary>
            /// Collections of session hosts; new collections get this type.
            /// </summary>
            public static class RdsSessionHostEventMap
            {
                public static readonly Guid Id = new Guid("b99cba93-2ef6-400b-951c-f94f5696a878");
            }
        }

        public static class Plugins
        {
            public static class Hypervisor
            {
                public static readonly Guid Id = new Guid("6a36bbda-5797-41a6-aeb9-e11f95ea527e");
            }

            public static class Imaging
            {
                public static readonly Guid Id = new Guid("db427d26-7f11-4e04-b3fe-f72fa2fd5472");
            }

            public static class SccmConnector
            {
                public static readonly Guid Id = new Guid("17201bad-3a08-45d8-acdd-b26f2231f59c");
            }

            public static class Maintenance
            {
                public static readonly Guid Id = new Guid("0729385f-1db4-4d47-9413-02f9fcdd228f");

                public static class ScheduleVariable
                {
                    public static readonly Guid Id = new Guid("6a2e74f4-dd32-4d2e-a971-ec0d5463048b");
                }

                public static class ScheduleDaysVariable
                {
                    public static readonly Guid Id = new Guid("88e2a8fd-80aa-4643-8956-5bc8af61a3a3");
                }

                public static class ScheduleTimeVariable
                {
                    public static readonly Guid Id = new Guid("f9ad1652-9d87-4fda-80d7-3aaf0c4e74ac");
                }
            }

            public static class ActiveDirectory
            {
                public static readonly Guid Id = new Guid("1ab61a2f-5763-423e-9469-70253425f921");

                /// <summary>
                /// The credentials used for remote commands on a collection's computers.
                /// </summary>
                public static class ServiceAccountVariable
                {
                    public static readonly Guid Id = new Guid("8712c9c8-ef74-4f43-8f74-3fb1768d1a38");
                }
            }
        }
    }
}
