using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using MySql.Data.MySqlClient;

namespace Draderel.Data
{
	// The portal-category database (MySQL): one row per marketplace category with its level in the tree, its parent and its full path.
	public class MySQL
	{
		public readonly MySqlConnection connection;

		// Opens the connection at once; when that fails, connection stays closed and callers show that.
		public MySQL(string connectionString)
		{
			try
			{
				connection = new MySqlConnection(connectionString);
				connection.Open();
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
		}

		// The categories of a marketplace on one level; below level 0 only the children of parentId.
		public List<Category> GetCategories(string marketplace, int level, string parentId)
		{
			var result = new List<Category>();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT id, name FROM categories WHERE marketplace = @marketplace AND level = @level"
					+ (string.IsNullOrEmpty(parentId) ? string.Empty : " AND parent_id = @parent");
				command.Parameters.AddWithValue("@marketplace", marketplace);
				command.Parameters.AddWithValue("@level", level);
				command.Parameters.AddWithValue("@parent", parentId ?? string.Empty);
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						result.Add(new Category { ID = Convert.ToString(reader["id"]), Name = Convert.ToString(reader["name"]) });
					}
				}
			}
			return result;
		}

		// Categories of a marketplace whose path contains the search text: id -> full path.
		public Dictionary<string, string> GetPortal(string marketplace, string search)
		{
			var result = new Dictionary<string, string>();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT id, path FROM categories WHERE marketplace = @marketplace AND path LIKE @search";
				command.Parameters.AddWithValue("@marketplace", marketplace);
				command.Parameters.AddWithValue("@search", "%" + search + "%");
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						result[Convert.ToString(reader["id"])] = Convert.ToString(reader["path"]);
					}
				}
			}
			return result;
		}
	}
}
