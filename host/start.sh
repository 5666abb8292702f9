#!/bin/bash
# Builds, prepares the database and serves src/ through fastcgi-mono-server4 behind nginx.
set -euo pipefail
cd "$(dirname "$(readlink -f "$0")")/.."
repo=$PWD run=$PWD/.run
root=$PWD/src
fport=${FASTCGI_PORT:-9000} hport=${HTTP_PORT:-8080}
url="http://127.0.0.1:$hport/UID02132A.aspx?ZZLiveBlock=LB-ADMIN"

"$repo/host/stop.sh" >/dev/null
mkdir -p "$run"
dotnet build src/UID02132A.csproj -nologo -v q

db=$root/App_Data/UID02132A.db
if [ ! -f "$db" ]; then
	mkdir -p "$root/App_Data"
	rm -f "$db.tmp"
	sqlite3 -bail "$db.tmp" < db/schema.sql
	mv "$db.tmp" "$db"
fi

setsid fastcgi-mono-server4 /applications=/:"$root"/ /socket=tcp:127.0.0.1:"$fport" \
	</dev/null >"$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"

[ "$(id -u)" = 0 ] && user="user root;" || user=""
cat > "$run/nginx.conf" <<CONF
$user
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
	access_log $run/nginx-access.log;
	client_body_temp_path $run/client_body_temp;
	proxy_temp_path $run/proxy_temp;
	fastcgi_temp_path $run/fastcgi_temp;
	uwsgi_temp_path $run/uwsgi_temp;
	scgi_temp_path $run/scgi_temp;
	server {
		listen 127.0.0.1:$hport;
		root $root;
		location / {
			fastcgi_pass 127.0.0.1:$fport;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
CONF
nginx -e "$run/nginx-error.log" -c "$run/nginx.conf"

code=000
for _ in $(seq 60); do
	code=$(curl -s -o "$run/first-page.html" -w '%{http_code}' "$url" || true)
	case $code in 000|502|503|504) ;; *) break ;; esac
	kill -0 "$(cat "$run/fastcgi.pid")" 2>/dev/null || break
	sleep 1
done
[ "$code" = 200 ] && { echo "$url"; exit 0; }
echo "page gave HTTP $code: $url (page in $run/first-page.html, logs in $run; host/stop.sh stops)" >&2
exit 1
