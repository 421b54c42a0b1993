/*
 * Reads and writes the files kept beside an environment that are not its objects: auditing records
 * as one XML file each, notification files, agent status, error and metrics files per computer,
 * maintenance state per collection, and external action descriptions. Every path comes from
 * Environment.Path through the private folder helpers at the end, so an environment must be held
 * before any call. Times are stored as UTC and turned into local time only on the way out:
 * auditing times and notification start times when read, status and error times through
 * FormatTime. A file that cannot be read is mostly skipped or replaced by an empty result rather
 * than failing the whole read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using BraviDor.Data.Auditing;
using BraviDor.Data.Maintenance;

namespace BraviDor.Data
{
    /// <summary>
    /// Files under the environment folder that are not objects of the environment: auditing
    /// records, notifications, what the agents on the managed computers report, maintenance state
    /// and external actions.
    /// <para>
    /// Agents write, under <c>monitoring/systems/&lt;computer id&gt;</c>: one file per status report
    /// in <c>status</c> and per error in <c>errors</c>, each
    /// <c>&lt;Entry&gt;&lt;Time&gt;(UTC, ISO 8601)&lt;/Time&gt;&lt;Message&gt;...&lt;/Message&gt;&lt;/Entry&gt;</c>
    /// (without a Time element the file's write time counts), and <c>metrics.xml</c>
    /// (<see cref="ComputerMetrics"/>). Maintenance runs write, under
    /// <c>monitoring/maintenance/&lt;collection id&gt;</c>, <c>collection.xml</c> and
    /// <c>&lt;computer id&gt;.xml</c>, each a <see cref="MaintenanceStatus"/>.
    /// </para>
    /// </summary>
    public partial class DataManager
    {
        private const string MonitoringFolderName = "monitoring";

        private const string NotificationsFolderName = "Notifications";

        private const string SystemsFolderName = "systems";

        private const string StatusFolderName = "status";

        private const string ErrorsFolderName = "errors";

        private const string MetricsFileName = "metrics.xml";

        private const string MaintenanceFolderName = "maintenance";

        private const string CollectionMaintenanceFileName = "collection.xml";

        private const string AuditingFolderName = "auditing";

        private const string ActionsFolderName = "actions";

        private const string ActionsFileName = "actions.xml";

        private static readonly XmlSerializer AuditingRecordSerializer = new XmlSerializer(typeof(AuditingRecord));

        private static readonly XmlSerializer MaintenanceStatusSerializer = new XmlSerializer(typeof(MaintenanceStatus));

        private static readonly XmlSerializer ComputerMetricsSerializer = new XmlSerializer(typeof(ComputerMetrics));

        /// <summary>
        /// Serializes saving and marking notification files within this instance, so a mark-as-read
        /// cannot load a file that a save is halfway through replacing.
        /// </summary>
        private readonly object _notificationFilesSync = new object();

        /// <summary>
        /// Records an action taken on an object ("Computer PC01: Reboot"), by the current user, now.
        /// </summary>
        public void AddAuditingRecord(Guid objectId, string objectName, string objectType, ChangeType change)
        {
            // The enum becomes words through GetChangeText, so ChangeType.Reboot on computer PC01
            // is recorded as "Computer PC01: Reboot".
            AddAuditingRecord(objectId, objectName, objectType, GetChangeText(change));
        }

        /// <summary>
        /// Records a change described in words ("Computer PC01: Reboot"), by the current user, now.
        /// </summary>
        public void AddAuditingRecord(Guid objectId, string objectName, string objectType, string change)
        {
            // Author is the domain and name of the account running the process; Time stays UTC on
            // disk and is made local only by ReadAuditingRecords.
            var record = new AuditingRecord
            {
                Time = DateTime.UtcNow,
                Author = $"{System.Environment.UserDomainName}\\{System.Environment.UserName}",
                Change = $"{objectType} {objectName}: {change}"
            };

            var folder = GetAuditingFolder();
            Directory.CreateDirectory(folder);
            // The name starts with the UTC time to the millisecond, so names sort by time, and the
            // new GUID keeps two records from the same millisecond apart; CreateNew throws rather
            // than overwrite if a name did repeat.
            var name = $"{record.Time.ToString("yyyyMMdd-HHmmssfff", CultureInfo.InvariantCulture)}_{Guid.NewGuid():N}.xml";
            using (var stream = new FileStream(Path.Combine(folder, name), FileMode.CreateNew, FileAccess.Write, FileShare.None))
            {
                AuditingRecordSerializer.Serialize(stream, record);
            }
        }

        /// <summary>
        /// Every auditing record, newest first, with times in local time. Unreadable files are left
        /// out.
        /// </summary>
        public List<AuditingRecord> ReadAuditingRecords()
        {
            var folder = GetAuditingFolder();
            var records = new List<AuditingRecord>();
            if (!Directory.Exists(folder))
            {
                return records;
            }

            foreach (var file in Directory.GetFiles(folder, "*.xml"))
            {
                // TryDeserialize gives null for I/O, access and malformed-content failures, so
                // such a file is left out instead of failing the list.
                var record = TryDeserialize<AuditingRecord>(AuditingRecordSerializer, file);
                if (record != null)
                {
                    // A time read without a zone is taken as UTC before it is made local.
                    record.Time = ToLocalTime(record.Time);
                    records.Add(record);
                }
            }

            // Sorting happens after every time is local, so all compared values share one kind.
            return records.OrderByDescending(record => record.Time).ToList();
        }

        /// <summary>
        /// Deletes only the *.xml files of the auditing folder; the folder and any other files
        /// stay, and a missing folder does nothing. A delete that throws stops the loop with the
        /// rest still in place.
        /// </summary>
        public void DeleteAllAuditingRecords()
        {
            var folder = GetAuditingFolder();
            if (!Directory.Exists(folder))
            {
                return;
            }

            foreach (var file in Directory.GetFiles(folder, "*.xml"))
            {
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// The finished notifications kept in the notifications folder, oldest first (the list puts
        /// each one on top).
        /// </summary>
        public List<INotificationAction> ReadNotificationFiles()
        {
            var folder = GetNotificationsFolder();
            // Kept as the concrete type so the list can be sorted by StartTime before it is cast
            // to the interface.
            var actions = new List<NotificationPoshAction>();
            if (!Directory.Exists(folder))
            {
                return new List<INotificationAction>();
            }

            foreach (var file in Directory.GetFiles(folder, "*.xml"))
            {
                try
                {
                    // A missing root throws NullReferenceException, a missing Id, StartTime,
                    // Status or IsRead makes the cast or parse throw an ArgumentException, and a
                    // malformed value throws FormatException or ArgumentException; the filter
                    // below turns each of these into a skipped file.
                    actions.Add(ReadNotification(XDocument.Load(file).Root));
                }
                catch (Exception exception) when (exception is IOException || exception is XmlException || exception is FormatException || exception is ArgumentException || exception is NullReferenceException)
                {
                    // A file that cannot be read is left out.
                }
            }

            return actions.OrderBy(action => action.StartTime).Cast<INotificationAction>().ToList();
        }

        /// <summary>
        /// Writes the notification's file (title, start time, outcome, read flag, output lines,
        /// warnings and errors), replacing an earlier one.
        /// </summary>
        public void SaveNotificationToXml(INotificationAction action)
        {
            // Any other implementation of INotificationAction is ignored, since only this type can
            // be written by WriteNotification.
            if (!(action is NotificationPoshAction notification))
            {
                return;
            }

            var folder = GetNotificationsFolder();
            lock (_notificationFilesSync)
            {
                Directory.CreateDirectory(folder);
                var file = GetNotificationFile(notification);
                var temporary = file + ".tmp";
                // The whole document is first written to a .tmp file, so the old file is replaced
                // only after the new content is complete on disk.
                WriteNotification(notification).Save(temporary);
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.Delete(file);
                }

                System.IO.File.Move(temporary, file);
            }
        }

        /// <summary>
        /// Marks the notification's file as read.
        /// </summary>
        public void EditFileAsRead(INotificationAction action)
        {
            if (!(action is NotificationPoshAction notification))
            {
                return;
            }

            lock (_notificationFilesSync)
            {
                var file = GetNotificationFile(notification);
                if (!System.IO.File.Exists(file))
                {
                    return;
                }

                // Load, change and save happen under the same lock as SaveNotificationToXml, so a
                // save in this instance cannot be overwritten by an older copy loaded here.
                var document = XDocument.Load(file);
                // SetElementValue adds IsRead when it is missing; a file without a root element is
                // saved unchanged.
                document.Root?.SetElementValue("IsRead", true);
                document.Save(file);
            }
        }

        /// <summary>
        /// The computer's latest status with all its errors (newest first). Never null: a computer
        /// that reported nothing has a status without text and no errors.
        /// </summary>
        public DashboardComputer ReadComputerStatus(Guid computerId)
        {
            // Starts from the optimized result, so ErrorsCount still counts every *.xml file while
            // Errors below holds only the readable ones; the two can differ.
            var status = ReadComputerStatusOptimized(computerId);
            var errorsFolder = Path.Combine(GetComputerMonitoringFolder(computerId), ErrorsFolderName);
            if (Directory.Exists(errorsFolder))
            {
                // Entries are sorted on their UTC time before FormatTime turns them into text,
                // since sorting the formatted strings would not order the times.
                status.Errors = new DirectoryInfo(errorsFolder).GetFiles("*.xml")
                    .Select(ReadMonitoringEntry)
                    .Where(entry => entry != null)
                    .OrderByDescending(entry => entry.Item1)
                    .Select(entry => new KeyValuePair<string, string>(FormatTime(entry.Item1), entry.Item2))
                    .ToList();
            }

            return status;
        }

        /// <summary>
        /// The computer's latest status and the number of its error reports (not read).
        /// </summary>
        public DashboardComputer ReadComputerStatusOptimized(Guid computerId)
        {
            // Name stays null when no environment is held or the computer is not in it; the status
            // is still built.
            var computer = Environment?.Computers?.FirstOrDefault(c => c.Id == computerId);
            var status = new DashboardComputer
            {
                Id = computerId,
                Name = computer?.Name
            };

            var folder = GetComputerMonitoringFolder(computerId);
            var statusFolder = Path.Combine(folder, StatusFolderName);
            if (Directory.Exists(statusFolder))
            {
                // Files are ordered by write time, ties by name descending; FirstOrDefault stops
                // at the first readable one, so an unreadable newest file falls back to the next.
                // The time shown still comes from the entry's Time element when it has one.
                var latest = new DirectoryInfo(statusFolder).GetFiles("*.xml")
                    .OrderByDescending(file => file.LastWriteTimeUtc)
                    .ThenByDescending(file => file.Name, StringComparer.Ordinal)
                    .Select(ReadMonitoringEntry)
                    .FirstOrDefault(entry => entry != null);
                if (latest != null)
                {
                    status.Status = new KeyValuePair<string, string>(FormatTime(latest.Item1), latest.Item2);
                }
            }

            var errorsFolder = Path.Combine(folder, ErrorsFolderName);
            if (Directory.Exists(errorsFolder))
            {
                // Counts files without opening them, which keeps this cheaper than
                // ReadComputerStatus.
                status.ErrorsCount = Directory.GetFiles(errorsFolder, "*.xml").Length;
            }

            return status;
        }

        /// <summary>
        /// The measurements the computer's agent last wrote; empty when there are none.
        /// </summary>
        public ComputerMetrics ReadComputerMetrics(Guid computerId)
        {
            var file = Path.Combine(GetComputerMonitoringFolder(computerId), MetricsFileName);
            // A missing file and an unreadable one both give an empty ComputerMetrics, never null.
            return System.IO.File.Exists(file)
                ? TryDeserialize<ComputerMetrics>(ComputerMetricsSerializer, file) ?? new ComputerMetrics()
                : new ComputerMetrics();
        }

        /// <summary>
        /// The maintenance state of a collection; "N/A" when none was written.
        /// </summary>
        public MaintenanceStatus ReadCollectionMaintenanceStatus(Guid collectionId)
        {
            return ReadMaintenanceStatus(Path.Combine(GetMaintenanceFolder(collectionId), CollectionMaintenanceFileName));
        }

        /// <summary>
        /// The maintenance state of a computer in a collection; "N/A" when none was written.
        /// </summary>
        public MaintenanceStatus ReadComputerMaintenanceStatus(Guid collectionId, Guid computerId)
        {
            // The computer id is formatted with the default hyphenated GUID form, which must match
            // the file name the maintenance run writes.
            return ReadMaintenanceStatus(Path.Combine(GetMaintenanceFolder(collectionId), computerId + ".xml"));
        }

        /// <summary>
        /// Deletes the maintenance state of the collection and its computers, so the next run
        /// starts over.
        /// </summary>
        public void ResetMaintenance(Guid collectionId)
        {
            var folder = GetMaintenanceFolder(collectionId);
            if (Directory.Exists(folder))
            {
                // The recursive delete removes collection.xml and every computer's file of the
                // collection at once.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A path relative to the external actions of <paramref name="location"/> made absolute.
        /// </summary>
        public string GetExternalActionPath(string location, string relativePath)
        {
            // Relative paths are stored with backslashes; on a platform with another separator
            // they are converted, so "scripts\run.ps1" becomes "scripts/run.ps1" there.
            if (Path.DirectorySeparatorChar != '\\')
            {
                relativePath = relativePath.Replace('\\', Path.DirectorySeparatorChar);
            }

            return Path.Combine(GetExternalActionsFolder(location), relativePath);
        }

        /// <summary>
        /// The external actions offered for <paramref name="location"/> (a kind of object, or
        /// "Dashboard"), or null when there are none.
        /// </summary>
        public XDocument ReadExternalActions(string location)
        {
            var file = Path.Combine(GetExternalActionsFolder(location), ActionsFileName);
            // Null rather than an empty document when no actions.xml exists; a malformed file
            // makes XDocument.Load throw to the caller.
            return System.IO.File.Exists(file) ? XDocument.Load(file) : null;
        }

        private static string GetChangeText(ChangeType change)
        {
            // Members not listed here fall back to their enum name.
            switch (change)
            {
                case ChangeType.EnableLogons:
                    return "Enable logons";
                case ChangeType.DisableLogons:
                    return "Disable logons";
                case ChangeType.SetDrainLogons:
                    return "Drain logons";
                case ChangeType.Reboot:
                    return "Reboot";
                case ChangeType.RunBackgoundConfig:
                    return "Run background configuration";
                default:
                    return change.ToString();
            }
        }

        private static NotificationPoshAction ReadNotification(XElement root)
        {
            // StartTime is stored as UTC by WriteNotification and turned local here; every
            // restored notification is marked finished.
            var notification = new NotificationPoshAction
            {
                Id = Guid.Parse((string)root.Attribute("Id")),
                Title = (string)root.Element("Title"),
                StartTime = ((DateTime)root.Element("StartTime")).ToLocalTime(),
                NotificationStatus = (NotificationStatus)Enum.Parse(typeof(NotificationStatus), (string)root.Element("Status")),
                ItemIsRead = (bool)root.Element("IsRead"),
                ActionIsFinished = true
            };

            // Enum.Parse is case-sensitive, so a Status attribute the enum does not name throws
            // and the caller drops the whole file.
            var lines = root.Elements("OutputLines").Elements("Line").Select(line => new OutputLineItem
            {
                Task = line.Value,
                Status = (OutputTaskStatus)Enum.Parse(typeof(OutputTaskStatus), (string)line.Attribute("Status"))
            });
            // A missing Warnings or Errors element gives an empty list through ReadMessages rather
            // than null.
            notification.Restore(lines.ToList(), ReadMessages(root.Element("Warnings")), ReadMessages(root.Element("Errors")));
            return notification;
        }

        private static List<KeyValuePair<string, string>> ReadMessages(XElement messages)
        {
            return messages == null
                ? new List<KeyValuePair<string, string>>()
                : messages.Elements("Message").Select(message => new KeyValuePair<string, string>((string)message.Attribute("Caption"), message.Value)).ToList();
        }

        /// <summary>
        /// Element and attribute names here must match those ReadNotification reads; null title,
        /// task, caption and message text are written as empty strings, so they read back as empty,
        /// not null.
        /// </summary>
        private static XDocument WriteNotification(NotificationPoshAction notification)
        {
            return new XDocument(
                new XElement("Notification",
                    new XAttribute("Id", notification.Id),
                    new XElement("Title", notification.Title ?? string.Empty),
                    new XElement("StartTime", notification.StartTime.ToUniversalTime()),
                    new XElement("Status", notification.NotificationStatus),
                    new XElement("IsRead", notification.ItemIsRead),
                    new XElement("OutputLines", notification.GetOutputLines().ToList().Select(line =>
                        new XElement("Line", new XAttribute("Status", line.Status), line.Task ?? string.Empty))),
                    WriteMessages("Warnings", notification.GetWarningMessages()),
                    WriteMessages("Errors", notification.GetErrorMessages())));
        }

        private static XElement WriteMessages(string name, IEnumerable<KeyValuePair<string, string>> messages)
        {
            // Each message becomes a Message element with its key in Caption and its value as
            // text, the shape ReadMessages expects.
            return new XElement(name, messages.Select(message =>
                new XElement("Message", new XAttribute("Caption", message.Key ?? string.Empty), message.Value ?? string.Empty)));
        }

        /// <summary>
        /// Time and text of a status or error file, or null when it cannot be read.
        /// </summary>
        private static Tuple<DateTime, string> ReadMonitoringEntry(FileInfo file)
        {
            try
            {
                var root = XDocument.Load(file.FullName).Root;
                if (root == null)
                {
                    return null;
                }

                var timeElement = root.Element("Time");
                // The Time text is read as UTC by XmlConvert; a file without Time uses its write
                // time instead, and malformed text throws FormatException, giving null below.
                var time = timeElement != null
                    ? XmlConvert.ToDateTime(timeElement.Value, XmlDateTimeSerializationMode.Utc)
                    : file.LastWriteTimeUtc;
                // Without a Message element the root's whole text is used, so a file that holds
                // only plain text still gives a message.
                var message = root.Element("Message")?.Value ?? root.Value;
                return Tuple.Create(time, message);
            }
            catch (Exception exception) when (exception is IOException || exception is XmlException || exception is FormatException)
            {
                return null;
            }
        }

        private static string FormatTime(DateTime utcTime)
        {
            // "G" is the short date and long time pattern of the current culture, in local time.
            return utcTime.ToLocalTime().ToString("G", CultureInfo.CurrentCulture);
        }

        private static MaintenanceStatus ReadMaintenanceStatus(string file)
        {
            // A missing file, an unreadable one and one whose Status is empty all end as the
            // NotAvailable status.
            var status = System.IO.File.Exists(file) ? TryDeserialize<MaintenanceStatus>(MaintenanceStatusSerializer, file) : null;
            if (status == null || string.IsNullOrEmpty(status.Status))
            {
                return new MaintenanceStatus { Status = MaintenanceStatus.NotAvailable };
            }

            // Normalizes the stored time so a time written without a zone counts as UTC.
            status.DateTime = ToUniversalTime(status.DateTime);
            return status;
        }

        private static T TryDeserialize<T>(XmlSerializer serializer, string file) where T : class
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another process still holds it
                // open for writing.
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return (T)serializer.Deserialize(stream);
                }
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// A time read from a file, as UTC; a time without a zone is taken as UTC.
        /// </summary>
        private static DateTime ToUniversalTime(DateTime time)
        {
            // For example, 10:00 with Unspecified kind becomes 10:00 UTC unchanged, while 10:00
            // Local is shifted by the local offset.
            switch (time.Kind)
            {
                case DateTimeKind.Local:
                    return time.ToUniversalTime();
                case DateTimeKind.Unspecified:
                    return DateTime.SpecifyKind(time, DateTimeKind.Utc);
                default:
                    return time;
            }
        }

        private static DateTime ToLocalTime(DateTime time)
        {
            // Goes through ToUniversalTime first, so an Unspecified 10:00 is read as 10:00 UTC and
            // shown at the local equivalent.
            return ToUniversalTime(time).ToLocalTime();
        }

        private string GetEnvironmentFolder()
        {
            // Every folder helper below depends on this; with no environment held it throws
            // NullReferenceException.
            return Environment.Path;
        }

        private string GetAuditingFolder()
        {
            return Path.Combine(GetEnvironmentFolder(), AuditingFolderName);
        }

        private string GetNotificationsFolder()
        {
            return Path.Combine(GetEnvironmentFolder(), MonitoringFolderName, NotificationsFolderName);
        }

        private string GetNotificationFile(NotificationPoshAction notification)
        {
            return Path.Combine(GetNotificationsFolder(), notification.Id + ".xml");
        }

        private string GetComputerMonitoringFolder(Guid computerId)
        {
            return Path.Combine(GetEnvironmentFolder(), MonitoringFolderName, SystemsFolderName, computerId.ToString());
        }

        private string GetMaintenanceFolder(Guid collectionId)
        {
            return Path.Combine(GetEnvironmentFolder(), MonitoringFolderName, MaintenanceFolderName, collectionId.ToString());
        }

        private string GetExternalActionsFolder(string location)
        {
            return Path.Combine(GetEnvironmentFolder(), ActionsFolderName, location);
        }
    }
}
