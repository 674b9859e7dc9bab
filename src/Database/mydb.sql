-- Database mydb of Speech Control, with sample rows. Load it with:
--   mysql -u root -p < Database/mydb.sql
-- Ids and numbers are signed INT, which DB_Handle.SelectIntCmd reads as int.
DROP DATABASE IF EXISTS mydb;
CREATE DATABASE mydb;
USE mydb;

-- app_name is the process name, without ".exe".
CREATE TABLE applications (
  app_id INT NOT NULL PRIMARY KEY,
  app_name VARCHAR(45) NOT NULL,
  app_display_name VARCHAR(45) NOT NULL UNIQUE
);

CREATE TABLE app_description (
  descr_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  descr_name VARCHAR(100) NOT NULL
);

-- The short commands that Action_Sentence_Accumulator.ChooseAction acts on.
CREATE TABLE descr_comments (
  descr_short_comment VARCHAR(45) NOT NULL PRIMARY KEY
);

-- A sentence bound to an application, with its short command. Its app_description row cannot be
-- deleted while another application is still bound to it.
CREATE TABLE mapping (
  descr_id INT NOT NULL,
  app_id INT NOT NULL,
  descr_short_comment VARCHAR(45) NOT NULL,
  descr_name VARCHAR(100) NOT NULL,
  PRIMARY KEY (descr_id, app_id),
  FOREIGN KEY (descr_id) REFERENCES app_description (descr_id),
  FOREIGN KEY (app_id) REFERENCES applications (app_id),
  FOREIGN KEY (descr_short_comment) REFERENCES descr_comments (descr_short_comment)
);

CREATE TABLE permissions (
  user_type VARCHAR(45) NOT NULL PRIMARY KEY,
  permission INT NOT NULL
);

-- The applications that a permission allows.
CREATE TABLE permission_mapping (
  perm_id INT NOT NULL,
  app_id INT NOT NULL,
  PRIMARY KEY (perm_id, app_id),
  FOREIGN KEY (app_id) REFERENCES applications (app_id)
);

CREATE TABLE users (
  user_name VARCHAR(45) NOT NULL PRIMARY KEY,
  user_type VARCHAR(45) NOT NULL,
  FOREIGN KEY (user_type) REFERENCES permissions (user_type)
);

INSERT INTO applications VALUES
  (1, 'chrome', 'Google Chrome'),
  (2, 'mspaint', 'Paint'),
  (3, 'AcroRd32', 'Adobe Reader'),
  (4, 'wmplayer', 'Windows Media Player'),
  (5, 'firefox', 'Mozilla Firefox');

INSERT INTO descr_comments VALUES
  ('Open'), ('Close'), ('Next'), ('Previous'), ('Play'), ('Stop'), ('OpenChrome'), ('OpenPaint');

INSERT INTO permissions VALUES ('administrator', 1), ('user', 2);

INSERT INTO permission_mapping VALUES (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (2, 1), (2, 2);

INSERT INTO users VALUES ('admin', 'administrator'), ('guest', 'user');

-- Sentences of Grammar1.xml's action words and the gestures up, down, left, right.
INSERT INTO app_description VALUES
  (1, 'open application'),
  (2, 'close window'),
  (3, 'next right'),
  (4, 'previous left'),
  (5, 'play music'),
  (6, 'stop music'),
  (7, 'open chrome'),
  (8, 'open paint');

INSERT INTO mapping VALUES
  (1, 1, 'Open', 'open application'),
  (2, 1, 'Close', 'close window'),
  (2, 2, 'Close', 'close window'),
  (2, 5, 'Close', 'close window'),
  (3, 1, 'Next', 'next right'),
  (3, 3, 'Next', 'next right'),
  (3, 4, 'Next', 'next right'),
  (3, 5, 'Next', 'next right'),
  (4, 1, 'Previous', 'previous left'),
  (4, 3, 'Previous', 'previous left'),
  (4, 4, 'Previous', 'previous left'),
  (4, 5, 'Previous', 'previous left'),
  (5, 4, 'Play', 'play music'),
  (6, 4, 'Stop', 'stop music'),
  (7, 1, 'OpenChrome', 'open chrome'),
  (8, 2, 'OpenPaint', 'open paint');
