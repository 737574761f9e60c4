using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	/// <summary>
	/// User account record. Login, creation and update times are kept as formatted strings, not
	/// DateTime values.
	/// </summary>
	[Serializable]
	public class AppUser : ICesModel<AppUser>
	{
		#region 序列化相关

		private const int schema = 1;

		#endregion

		#region 属性定义

		/// <summary>
		/// 员工
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// 员工姓名
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// 密码
		/// </summary>
		public string PassWord { get; set; }

		/// <summary>
		/// 是否停用 1是 0否
		/// </summary>
		public bool IsDisabled { get; set; }

		/// <summary>
		/// 记住密码 1是 0否
		/// </summary>
		public bool IsRemembered { get; set; }

		/// <summary>
		/// 用户类型 0管理员 1普通用户
		/// </summary>
		public int UserType { get; set; }

		/// <summary>
		/// 可访问的菜单 各菜单的Id用逗号[,]隔开
		/// </summary>
		public string Permission { get; set; }

		/// <summary>
		/// 登陆时间yyyy/mm/dd hh:mm:ss
		/// </summary>
		public string LoginTime { get; set; }

		/// <summary>
		/// 创建时间yyyy/mm/dd hh:mm:ss
		/// </summary>
		public string CreateTime { get; set; }

		/// <summary>
		/// 最新修改时间yyyy/mm/dd hh:mm:ss
		/// </summary>
		public string UpdateTime { get; set; }

		#endregion

		#region 构造函数

		public AppUser()
		{
			IsDisabled = false;
			IsRemembered = false;
		}

		#endregion

		#region ICesModel<AppUser> 成员

		/// <summary>
		/// Copies every field into a new instance. All fields are strings or value types, so the
		/// copy shares the string instances with the source.
		/// </summary>
		public AppUser DeepClone()
		{
			var newObj = new AppUser();

			newObj.Id = this.Id;
			newObj.UserName = this.UserName;
			newObj.PassWord = this.PassWord;
			newObj.IsDisabled = this.IsDisabled;
			newObj.IsRemembered = this.IsRemembered;
			newObj.UserType = this.UserType;
			newObj.Permission = this.Permission;
			newObj.LoginTime = this.LoginTime;
			newObj.CreateTime = this.CreateTime;
			newObj.UpdateTime = this.UpdateTime;

			return newObj;
		}

		/// <summary>
		/// Identity is the Id alone, so two users with the same Id but different names, passwords
		/// or permissions compare equal.
		/// </summary>
		public bool AreEqual(AppUser other)
		{
			return this.Id == other.Id;
		}

		protected AppUser(SerializationInfo info, StreamingContext context)
		{
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		#endregion
	}
}
