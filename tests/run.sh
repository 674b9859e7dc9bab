#!/usr/bin/env bash
# Builds Speech Control and runs its tests under Mono against a local MariaDB loaded with
# src/Database/mydb.sql. Installs Mono and MariaDB from Debian's packages where they are missing.
# root's database password: DB_ROOT_PASSWORD (default "mydbpass").
set -euo pipefail
cd "$(dirname "$0")/.."
export DB_ROOT_PASSWORD="${DB_ROOT_PASSWORD:-mydbpass}"

if ! command -v mono >/dev/null || [ ! -x /usr/sbin/mariadbd ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel mariadb-server
fi

service mariadb start
mariadb -u root -e "ALTER USER root@localhost IDENTIFIED VIA mysql_native_password USING PASSWORD('$DB_ROOT_PASSWORD') OR unix_socket;"
mariadb -u root < src/Database/mydb.sql

dotnet build src/WpfAppTest.csproj
dotnet test tests/WpfAppTest.Tests/WpfAppTest.Tests.csproj
