#!/bin/bash
# Starts the site on http://127.0.0.1:PORT/ (PORT from the first argument, 8080 when none):
# builds it, makes the database from src/App_Data/news.sql when the file is missing
# (NEWS_DB names another file), runs fastcgi-mono-server4 behind nginx; Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
port=${1:-8080}
root=$PWD/src
export NEWS_DB=${NEWS_DB:-$root/App_Data/news.db} MONO_IOMAP=all
dotnet build src -nologo -v q
[ -f "$NEWS_DB" ] || sqlite3 "$NEWS_DB" < src/App_Data/news.sql > /dev/null
run=$(mktemp -d)
[ "$(id -u)" = 0 ] && user="user root;"
cat > "$run/nginx.conf" <<CONF
$user
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	access_log off;
	client_max_body_size 20m;
	client_body_temp_path $run/body;
	fastcgi_temp_path $run/fastcgi;
	proxy_temp_path $run/proxy;
	uwsgi_temp_path $run/uwsgi;
	scgi_temp_path $run/scgi;
	server {
		listen 127.0.0.1:$port;
		root $root;
		location / {
			index index.aspx;
			fastcgi_pass unix:$run/fcgi.sock;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
		}
	}
}
CONF
fastcgi-mono-server4 /applications=/:"$root" /socket=unix:"$run/fcgi.sock" &
fcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $fcgi $web 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "site: http://127.0.0.1:$port/"
wait
