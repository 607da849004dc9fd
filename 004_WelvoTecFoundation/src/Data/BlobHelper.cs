/*
 * Stores binary data as rows in the Blobs table and reads and writes them as streams. A row is
 * first created with a zero-filled Data value of a fixed length, and its row id is then used to
 * open that value as a stream.
 */
using Microsoft.Data.Sqlite;

using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data
{
    public static class BlobHelper
    {
        public static long CreateBlob(
            this IProfilerDatabaseConnection connection,
            long length)
        {
            ArgumentNullException.ThrowIfNull(connection);

            if (length < 0)
                throw Argument.Negative(length);

            connection.ExecuteNonQuery(
                "insert into Blobs (Data) values(zeroblob(@Length))",
                new
                {
                    Length = length
                });

            // The id of the most recent insert on this connection, which is the row just added.
            return connection.LastInsertRowId;
        }

        public static long CreateBlob(
            this IProfilerDatabaseConnection connection,
            Stream source)
        {
            ArgumentNullException.ThrowIfNull(connection);
            ArgumentNullException.ThrowIfNull(source);

            // Sizes the blob to the bytes left from the current position, so the source must
            // support Length and Position. For example, a 100-byte stream at position 40 gives a
            // 60-byte blob.
            var blobId = connection.CreateBlob(source.Length - source.Position);

            using (var blobStream = connection.OpenBlob(blobId, readOnly: false))
            {
                // A SQLite blob stream cannot grow, which is why the row was created at its final
                // length first.
                source.CopyTo(blobStream);
            }

            return blobId;
        }

        public static Stream OpenBlob(
            this IProfilerDatabaseConnection connection,
            long id,
            bool readOnly)
        {
            ArgumentNullException.ThrowIfNull(connection);

            // The caller owns and must dispose the returned stream; readOnly false allows writing
            // in place.
            return new SqliteBlob(
                connection.UnderlyingConnection,
                tableName: "Blobs",
                columnName: "Data",
                id,
                readOnly);
        }
    }
}
