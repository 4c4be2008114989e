-- The site's database (SQLite standing in for Access). The build makes App_Data/site.db from this file when there is none.
create table DB_News (newsid integer primary key autoincrement, typeid integer default 0, newsname text, newsorder integer default 0, visible boolean default 1, author text, rootin text, updatetime text, isnew boolean default 0, email text, keys text, newsurl text, newsfile text, newsfileurl text, ishot boolean default 0, languages integer default 1, newscontent text);
create table DB_Newsclass (classid integer primary key autoincrement, parentid integer default 0, classname text, classorder integer default 0, visible boolean default 1, classlink text, classcontent text, ishead boolean default 0, classkey text, system boolean default 0, languages integer default 1, amount integer default 0);
create table DB_Vote (voteid integer primary key autoincrement, vote text, time1 text, time2 text, isselect boolean default 0);
create table DB_Pronew (pronewid integer primary key autoincrement, proid integer default 0, newsid integer default 0);
-- Products, brands and product classes are kept by the shop part of the site; these pages only read them.
create table DB_Shoppro (proid integer primary key autoincrement, proname text, procode text, typeid integer default 0, propinpai integer default 0, visible boolean default 1, languages integer default 1);
create table DB_Pinpai (pinpaiid integer primary key autoincrement, pinpainame text, pinpaiorder integer default 0, visible boolean default 1, languages integer default 1);
create table DB_Productclass (classid integer primary key autoincrement, parentid integer default 0, classname text, classorder integer default 0, languages integer default 1);
