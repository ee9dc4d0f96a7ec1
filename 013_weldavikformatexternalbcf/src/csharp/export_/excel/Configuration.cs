/*
 * Sets the layout of the export worksheet: its name, the header block rows, the topic table's
 * header and first data row, and one column per topic field. Each constant is built from the one
 * before it, so adding a row or column shifts everything after it.
 */
using weldavik.format.external.bcf.csharp.export_.dto;

namespace weldavik.format.external.bcf.csharp.export_.excel
{
    public static class Configuration
    {
        public const string SHEET_NAME = "WELDAVIK BCF Export";
        public const int ROW_PROJECT_NAME = 1;
        public const int ROW_PROJECT_SOURCE = ROW_PROJECT_NAME + 1;
        public const int ROW_ORGANIZATION = ROW_PROJECT_SOURCE + 1;
        public const int ROW_EXCEL_CREATION_DATE = ROW_ORGANIZATION + 1;

        /// <summary>
        /// The header lands on row 6, leaving row 5 blank under the creation date on row 4; topics
        /// start on row 7.
        /// </summary>
        public const int ROW_TOPIC_HEADERS = ROW_EXCEL_CREATION_DATE + 2;
        public const int FIRST_TOPIC_ROW = ROW_TOPIC_HEADERS + 1;


        public const int TOPIC_TITLE_COLUMN = 1;
        public const int TOPIC_CREATED_BY_COLUMN = 2;
        public const int TOPIC_CREATED_WHEN_COLUMN = TOPIC_CREATED_BY_COLUMN + 1;
        public const int TOPIC_STATUS_COLUMN = TOPIC_CREATED_WHEN_COLUMN + 1;
        public const int TOPIC_DESCRIPTION_COLUMN = TOPIC_STATUS_COLUMN + 1;
        public const int TOPIC_COMMENTS_COLUMN = TOPIC_DESCRIPTION_COLUMN + 1;
        public const int TOPIC_SNAPSHOT_COLUMN = TOPIC_COMMENTS_COLUMN + 1;
        public const int TOPIC_CAMERA_POSITION_COLUMN = TOPIC_SNAPSHOT_COLUMN + 1;
        public const int TOPIC_ASSIGNED_TO_COLUMN = TOPIC_CAMERA_POSITION_COLUMN + 1;


        /// <summary>
        /// The topic table spans columns 1 through 9.
        /// </summary>
        public const int TOPIC_FIRST_COLUMN = TOPIC_TITLE_COLUMN;
        public const int TOPIC_LAST_COLUMN = TOPIC_ASSIGNED_TO_COLUMN;

        /// <summary>
        /// For example, a project named Bridge gives "Bridge_export.xlsx".
        /// </summary>
        public static string GetWorkBookFileName(ProjectDTO project)
        {
            return $"{project.Name}_export.xlsx";
        }
    }
}
