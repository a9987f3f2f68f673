using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using MySql.Data.MySqlClient;

namespace Draderel.Data
{
	// The portal-category database (MySQL): one row per marketplace category with its level in the tree and its parent.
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
	}
}
