-- 新闻系统数据库：表结构与初始数据（start.sh 在数据库文件不存在时用 sqlite3 执行）
PRAGMA journal_mode=WAL;

CREATE TABLE SelbeNix (n_id integer primary key autoincrement, n_cid int, n_hit int default 0, n_commend int default 0,
	n_index int default 0, n_title text, n_date text default (datetime('now','localtime')), n_author text, n_content text,
	n_publisher text, n_check int default 0, n_ispic int default 0, n_spic text, n_bpic text, n_path text);
CREATE TABLE Lb_Class (C_Id integer primary key autoincrement, C_Name text);
CREATE TABLE Lb_Setup (S_Id integer primary key autoincrement, S_Title text, S_Url text, S_Logo text, S_Banner text,
	S_Copyright text, S_Board text, S_ScriptName text, S_ScriptCode text);
CREATE TABLE Lb_Skins (S_Id integer primary key autoincrement, S_Name text, S_Isdef int default 0, S_Css text);
CREATE TABLE Lb_Links (l_id integer primary key autoincrement, l_pic text, l_title text, l_url text);
CREATE TABLE Lb_Admin (A_Id integer primary key autoincrement, A_Name text, A_Password text, A_Grade int default 1,
	A_Sex text, A_Email text);
CREATE TABLE Lb_Vote (v_id integer primary key autoincrement, v_title text, v_index int default 0,
	v_stime text default (datetime('now','localtime')));
CREATE TABLE Lb_VoteOption (o_id integer primary key autoincrement, o_option text, o_vid int, o_count int default 0);
CREATE TABLE lb_guestbook (id integer primary key autoincrement, name text, sex text, email text, title text, content text,
	lastip text, addtime text default (datetime('now','localtime')));
CREATE TABLE lb_reply (id integer primary key autoincrement, body int, name text, huifu text, lastip text,
	replytime text default (datetime('now','localtime')));

INSERT INTO Lb_Setup (S_Title, S_Url, S_Logo, S_Banner, S_Copyright, S_Board, S_ScriptName, S_ScriptCode)
	VALUES ('新闻网', 'http://localhost/', 'images/logo.svg', 'images/banner.svg', '版权所有 新闻网', '欢迎光临本站！', '', '');
INSERT INTO Lb_Skins (S_Name, S_Isdef, S_Css) VALUES ('默认风格', 1, 'css/default.css');
INSERT INTO Lb_Skins (S_Name, S_Isdef, S_Css) VALUES ('蓝色风格', 0, 'css/blue.css');
INSERT INTO Lb_Skins (S_Name, S_Isdef, S_Css) VALUES ('绿色风格', 0, 'css/green.css');
-- 管理员 admin，密码 admin（MD5）
INSERT INTO Lb_Admin (A_Name, A_Password, A_Grade, A_Sex, A_Email)
	VALUES ('admin', '21232F297A57A5A743894A0E4A801FC3', 3, '男', 'admin@localhost');
